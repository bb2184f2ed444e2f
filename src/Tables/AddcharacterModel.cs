/// <summary>
/// Bonus of a character level; score and coin in tenths of a percent.
/// </summary>
public class AddcharacterModel
{
    // "C_<n>" coins, "D_<n>" diamonds to reach this level
    public string consume;
    public int score;
    public int coin;
}
