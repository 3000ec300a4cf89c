namespace Welrinor
{
    /// <summary>
    /// Which store this build is made for. This is the Google Play build: neither Amazon store.
    /// </summary>
    public static class WelrinorLibSetting
    {
        private static readonly bool amazon = false;
        private static readonly bool amazonUnderground = false;

        public static bool IsAmazon()
        {
            return amazon;
        }

        /// <summary>
        /// Amazon's Underground store, a kind of Amazon build.
        /// </summary>
        public static bool IsAmazonUnderground()
        {
            return amazon && amazonUnderground;
        }
    }
}
