using System;

namespace Welrinor.Mogas
{
    /// <summary>
    /// Client of the game's own server (friends, leaderboards). This client never connects to it.
    /// </summary>
    public class Mogas : WelrinorSingleton<Mogas>
    {
        /// <summary>
        /// Raised when the client connects to the server, which this client never does.
        /// </summary>
        public static Action OnConnected = delegate { };

        public bool ENABLED = true;

        /// <summary>
        /// The player's id on the server; empty, as the client never connects.
        /// </summary>
        public string UserId { get; private set; } = string.Empty;
    }
}
