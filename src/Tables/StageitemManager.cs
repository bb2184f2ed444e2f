/// <summary>
/// Holds stageitem rows from Config/stageitem.txt, keyed by each row's first-column integer.
/// </summary>
public class StageitemManager : ConfigTable<StageitemManager, StageitemModel>
{
}
