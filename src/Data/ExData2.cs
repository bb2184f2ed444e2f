/// <summary>
/// Player settings, saved under the key "ex2".
/// </summary>
[System.Serializable]
public class ExData2
{
    public bool isGetBasicGift;
}
