/// <summary>
/// Holds stage rows from Config/stage.txt, keyed by each row's first-column integer.
/// </summary>
public class StageManager : ConfigTable<StageManager, StageModel>
{
}
