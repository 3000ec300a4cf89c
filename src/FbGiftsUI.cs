using SA.Common.Pattern;
using UnityEngine;

/// <summary>
/// The Facebook gifts received; the gift button wiggles only while some wait.
/// </summary>
public class FbGiftsUI : MonoBehaviour
{
    public Animation giftButtonAnimator;

    private void OnEnable()
    {
        if (giftButtonAnimator != null)
        {
            giftButtonAnimator.enabled = Singleton<SPFacebook>.Instance.AppRequests.Count > 0;
        }
    }
}
