namespace Welrinor.Mogas.API
{
    /// <summary>
    /// Fetches this player's device record and the remote config from the game server. The server
    /// can't be reached from here, so nothing is ever fetched: both stay null and callers use their
    /// own defaults.
    /// </summary>
    public class MogasAPIUserDeviceManager : WelrinorSingleton<MogasAPIUserDeviceManager>
    {
        /// <summary>
        /// The device record of the last successful fetch; null while nothing was fetched.
        /// </summary>
        public MogasUserDevice lastFetchDevice { get; private set; }

        /// <summary>
        /// The remote config of the last successful fetch; null while nothing was fetched.
        /// </summary>
        public ConfigDownloader.Config lastFetchConfig { get; private set; }

        /// <summary>
        /// Asks the server for the player's device record and config now. The client is not
        /// connected, so the request fails: it is logged and the last fetched values stay as they
        /// are.
        /// </summary>
        public void GetUserNow()
        {
            WelrinorLog.Warn("MogasAPIUserDeviceManager: user not fetched, the game server is not connected");
        }
    }
}
