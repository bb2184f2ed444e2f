/// <summary>
/// Reads random task rows from Config/randomtask.txt into RandomtaskModel, keyed by the first
/// column.
/// </summary>
public class RandomtaskManager : ConfigTable<RandomtaskManager, RandomtaskModel>
{
}
