/// <summary>
/// Whether a song is being played or paused; Key_node scores only in Play.
/// </summary>
public enum GameState
{
    Play,
    Pause
}
