/// <summary>
/// A character level's figures, read from the addcharacter table.
/// </summary>
public class CharacterMasterData
{
    static CharacterMasterData instance;

    /// <summary>
    /// Created on first access and holds no state, so every caller shares one stateless finder.
    /// </summary>
    public static CharacterMasterData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CharacterMasterData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Returns false, with item null, when the addcharacter table has no row for level; that table
    /// loads on first call.
    /// </summary>
    public bool Find(PlayerCharacter id, int level, out CharacterStatusItem item)
    {
        item = null;
        AddcharacterModel m;
        if (!AddcharacterManager.S.dic.TryGetValue(level, out m))
        {
            return false;
        }
        item = new CharacterStatusItem();
        item.level = level;
        // Stored per mille: a score of 1500 gives 1.5; coin is scaled likewise.
        item.scorePercent = m.score / 1000f;
        item.coinPersent = m.coin / 1000f;
        // A consume of "c_200" gives 200; a value without '_' throws IndexOutOfRangeException.
        item.levelupCoin = int.Parse(m.consume.Split('_')[1]);
        return true;
    }
}
