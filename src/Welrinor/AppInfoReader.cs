using System.Globalization;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Facts about the running build, read from the engine's application info.
    /// </summary>
    public class AppInfoReader : WelrinorSingleton<AppInfoReader>
    {
        /// <summary>
        /// A beta build carries "beta" in its version name (e.g. "2.1-beta3").
        /// </summary>
        public bool IsBetaVersion()
        {
            string version = Application.version;
            return !string.IsNullOrEmpty(version)
                && CultureInfo.InvariantCulture.CompareInfo.IndexOf(version, "beta", CompareOptions.IgnoreCase) >= 0;
        }
    }
}
