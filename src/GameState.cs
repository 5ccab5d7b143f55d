public enum GameState
{
    NORMAL,
    PAUSE,
    OVER
}
