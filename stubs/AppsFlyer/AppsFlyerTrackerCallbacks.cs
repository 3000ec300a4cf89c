// Stand-in for AppsFlyer (install attribution callbacks): no attribution data arrives here, so the campaign values stay
// null unless set.
using UnityEngine;

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    public string CampaignSource { get; set; }
    public string CampaignName { get; set; }
    public string FromAppName { get; set; }
}
