/// <summary>
/// Holds one level's values, which CharacterMasterData.Find derives from an addcharacter row.
/// </summary>
public class CharacterStatusItem
{
    public int level;
    public float scorePercent;
    public float coinPersent;
    public int levelupCoin;
}
