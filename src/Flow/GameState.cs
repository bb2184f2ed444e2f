/// <summary>
/// A single shared holder, created on first use, for the current main-menu and main-scene states,
/// which start at BASE and NORMAL.
/// </summary>
public class GameState
{
    private static GameState _s = null;

    public MainMenuState mainmuenuState = MainMenuState.BASE;
    public MainState mainState = MainState.NORMAL;

    public static GameState S
    {
        get
        {
            if (_s == null)
            {
                _s = new GameState();
            }
            return _s;
        }
    }
}
