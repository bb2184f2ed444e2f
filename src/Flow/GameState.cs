public class GameState
{
    static GameState s;

    public MainMenuState mainmuenuState = MainMenuState.BASE;
    public MainState mainState = MainState.NORMAL;

    public static GameState S
    {
        get
        {
            if (s == null)
            {
                s = new GameState();
            }
            return s;
        }
    }
}
