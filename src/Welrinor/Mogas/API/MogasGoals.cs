namespace Welrinor.Mogas.API
{
    /// <summary>
    /// A goal set on the game server for the player to reach, listed in the remote config
    /// (ConfigDownloader.Config.mogasGoals).
    /// </summary>
    public class MogasGoals
    {
    }
}
