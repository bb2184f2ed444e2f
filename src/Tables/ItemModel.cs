public class ItemModel
{
    public string name;
    public string desc;
    public string icon;
    public int cost;
    // 1 coins, 2 diamonds
    public int type;
    // 1 endless menu, 2 both ready panels, 3 run only
    public int place;
}
