/// <summary>
/// Stand-in for the space boss: its art and fight are a part of the game not rebuilt here, so Init
/// sets nothing up and the boss warp is a plain warp.
/// </summary>
public class BossAI
{
    private static BossAI _s = null;

    public static BossAI S
    {
        get
        {
            if (_s == null)
            {
                _s = new BossAI();
            }
            return _s;
        }
    }

    public void Init()
    {
    }
}
