/// <summary>
/// Gift and one-time hint flags, saved under the key "ex1".
/// </summary>
[System.Serializable]
public class ExData1
{
    public int getChrGift;
    public bool isGoldVip;
    public int limitPayType;
    public bool isChrSelectFirst_level = true;
    public bool isChrSelectFirst_endless = true;
    public bool isChrSelectFirst_endless2 = true;
    public bool isLevelStartFirst = true;
    public bool isEndlessStartFirst = true;
    public bool isLvupFirst = true;
}
