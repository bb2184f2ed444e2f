/// <summary>
/// Holds luckyreward rows from Config/luckyreward.txt, keyed by each row's first-column integer.
/// </summary>
public class LuckyrewardManager : ConfigTable<LuckyrewardManager, LuckyrewardModel>
{
}
