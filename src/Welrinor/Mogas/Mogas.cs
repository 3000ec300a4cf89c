namespace Welrinor.Mogas
{
    /// <summary>
    /// Client of the game's own server (friends, leaderboards). The server can't be reached from here,
    /// so the client never connects.
    /// </summary>
    public class Mogas : WelrinorSingleton<Mogas>
    {
        public bool ENABLED = true;
    }
}
