using System;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The friends leaderboard inside its popup plane.
    /// </summary>
    public class MogasLBCanvas : MonoBehaviour
    {
        /// <summary>
        /// Calls back to show the board; the game server can't be reached, so there are no friends to list.
        /// </summary>
        public void Show(Action onShown)
        {
            onShown();
        }
    }
}
