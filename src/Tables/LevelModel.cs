public class LevelModel
{
    public int id;
    // 1 normal, 2 boss, 3 special, 4 gold
    public int type;
    public float x;
    public float y;
    // Scene sprite on the ready panel, "none" hides it.
    public string display;
    // "N", or "S_<n>": n stars of the map needed
    public string addition1;
}
