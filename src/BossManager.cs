/// <summary>
/// Stand-in for the space boss's asset loader: the boss is not rebuilt here (art is blank), so
/// nothing is loaded.
/// </summary>
public class BossManager
{
    private static BossManager _s = null;

    public static BossManager S
    {
        get
        {
            if (_s == null)
            {
                _s = new BossManager();
            }
            return _s;
        }
    }

    public void LoadSpaceBossAsset()
    {
    }
}
