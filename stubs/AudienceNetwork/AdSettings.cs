// Stand-in for the Audience Network ads SDK (settings): no ads are served here; each test device added is logged.
using UnityEngine;

namespace AudienceNetwork
{
    public static class AdSettings
    {
        public static void AddTestDevice(string deviceIdHash)
        {
            Debug.Log("[AudienceNetwork] test device added: " + deviceIdHash);
        }
    }
}
