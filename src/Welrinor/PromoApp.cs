using System.Collections.Generic;

namespace Welrinor
{
    /// <summary>
    /// One of the studio's other apps that the remote config (ConfigDownloader.Config.toPromote)
    /// asks to promote: its name and text, its store packages and the addresses of its pictures.
    /// </summary>
    public class PromoApp
    {
        public string name { get; set; }

        public string description { get; set; }

        public string package { get; set; }

        public string amazonPackage { get; set; }

        public List<string> iconUrls { get; set; }

        public List<string> interstitialUrls { get; set; }
    }
}
