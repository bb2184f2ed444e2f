/// <summary>
/// Holds singletask rows from Config/singletask.txt, keyed by each row's first-column integer.
/// </summary>
public class SingletaskManager : ConfigTable<SingletaskManager, SingletaskModel>
{
}
