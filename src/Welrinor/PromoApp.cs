namespace Welrinor
{
    /// <summary>
    /// One of the studio's other apps that the remote config (ConfigDownloader.Config.toPromote)
    /// asks to promote.
    /// </summary>
    public class PromoApp
    {
    }
}
