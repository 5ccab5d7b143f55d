public class GameManager
{
    public GameState GameState;
}
