/// <summary>
/// Stand-in for the shuttle of the space boss part, which is not rebuilt here: Init does nothing.
/// </summary>
public class Shuttle
{
    private static Shuttle _s = null;

    public static Shuttle S
    {
        get
        {
            if (_s == null)
            {
                _s = new Shuttle();
            }
            return _s;
        }
    }

    public void Init()
    {
    }
}
