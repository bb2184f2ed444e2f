/// <summary>
/// One character of the player; percents are fractions (0.15 = 15%).
/// </summary>
[System.Serializable]
public class CharacterData
{
    public PlayerCharacter characterID;
    public int characterLevel;
    public int skillLevel;
    public bool unlockCheck;
    public float scorePersent;
    public float coinPersent;

    public void SetLv(int n)
    {
        characterLevel = n;
        AddcharacterModel m = AddcharacterManager.S.dic[n];
        scorePersent = m.score / 1000f;
        coinPersent = m.coin / 1000f;
    }
}
