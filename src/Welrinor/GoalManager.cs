namespace Welrinor
{
    /// <summary>
    /// Reports the player's steps to the game server, which checks them against its goals (the
    /// config's mogasGoals). The server can't be reached from here, so no report goes out; each is
    /// logged.
    /// </summary>
    public class GoalManager : WelrinorSingleton<GoalManager>
    {
        /// <summary>
        /// Reports that the game was opened on this install.
        /// </summary>
        public void GameOpened()
        {
            WelrinorLog.Warn("GoalManager: game opened not reported, the game server is not connected");
        }
    }
}
