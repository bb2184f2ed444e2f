/// <summary>
/// One luckyreward row; header columns that match no field here are skipped on load.
/// </summary>
public class LuckyrewardModel
{
    public int id;
    // 1 score, 2 item, 3 character
    public int kind;
    public int quality;
    public string desc;
    public int chance;
}
