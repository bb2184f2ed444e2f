/// <summary>
/// A saved stack: an item id and how many the player holds.
/// </summary>
[System.Serializable]
public class PlayerItem
{
    public int id;
    public int count;

    public PlayerItem()
    {
    }

    public PlayerItem(int id, int count)
    {
        this.id = id;
        this.count = count;
    }
}
