using System;

namespace Welrinor
{
    /// <summary>
    /// The friends leaderboard inside its popup plane, and the player's own photo. The game server is never
    /// reached, so there are no friends to list and no photo.
    /// </summary>
    public class MogasLBCanvas : WelrinorSingletonSafe<MogasLBCanvas>
    {
        /// <summary>
        /// Raised when the server sends the board, which it never does, as the server is never reached.
        /// </summary>
        public static Action DataRefreshed = () => { };

        public UnityEngine.Texture2D MyPhoto { get; private set; }

        public bool IsFbPhoto { get; private set; }

        /// <summary>
        /// Calls back to show the board.
        /// </summary>
        public void Show(Action onShown)
        {
            onShown();
        }
    }
}
