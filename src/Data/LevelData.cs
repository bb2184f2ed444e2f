/// <summary>
/// A won level's stars: 1 = won.
/// </summary>
[System.Serializable]
public class LevelData
{
    public int star1;
    public int star2;
    public int star3;
}
