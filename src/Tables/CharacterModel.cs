public class CharacterModel
{
    public int max_level;
    // "c_<n>" coins, "d_<n>" diamonds
    public string price;
    public int skillmax;
    public int burst_coin;
    public string namepre;
    public string label_name;
    // The type of a single-skill character's skill; 0: the action button gives it.
    public int skilltype;
}
