using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Chooses which of the remote config's apps to promote and counts how often each of their
    /// pictures was shown. The platform gives no list of installed apps, so only this app itself
    /// counts as installed.
    /// </summary>
    public class AppInstallChecker : WelrinorSingleton<AppInstallChecker>
    {
        private const string PP_VIEWED = "AppInstallChecker.Viewed.";

        public bool IsInstalled(string package)
        {
            return package == Communicator.PACKAGE;
        }

        /// <summary>
        /// The first app of the config that is not installed; null when there is none.
        /// </summary>
        public PromoApp GetAppToPromote()
        {
            List<PromoApp> apps = ConfigDownloader.Instance.config.toPromote;
            return apps == null ? null : apps.FirstOrDefault(app => app != null && !IsInstalled(app.package));
        }

        /// <summary>
        /// The address shown the fewest times, the first one among equals; null for no addresses.
        /// </summary>
        public string GetLowestViewed(List<string> urls)
        {
            if (urls == null || urls.Count == 0)
            {
                return null;
            }
            return urls.OrderBy(url => PlayerPrefs.GetInt(PP_VIEWED + url, 0)).First();
        }

        public void Viewed(string url)
        {
            PlayerPrefs.SetInt(PP_VIEWED + url, PlayerPrefs.GetInt(PP_VIEWED + url, 0) + 1);
        }
    }
}
