/// <summary>
/// Lazily created holder for the running game's state; the day cycle advances only while the
/// state is Game.
/// </summary>
public class Game
{
    private static Game instance;

    public static Game Instance
    {
        get
        {
            if (instance == null) instance = new Game();

            return instance;
        }
    }

    public GameState state;

    public enum GameState
    {
        Menu,
        Game
    }
}
