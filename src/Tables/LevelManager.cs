/// <summary>
/// Holds level rows from Config/level.txt, keyed by each row's first-column integer.
/// </summary>
public class LevelManager : ConfigTable<LevelManager, LevelModel>
{
}
