using Welrinor;

/// <summary>
/// The gift for sharing the game. Nothing registers or resets its event, so the gift always
/// counts as ready.
/// </summary>
public class GiftSharingManager : WelrinorSingleton<GiftSharingManager>
{
    private const string EVENT_SHARE_GIFT = "GiftSharingManager.EVENT_SHARE_GIFT";

    public bool CanAwardGift()
    {
        return WelrinorEventManager.Instance.IsReady(EVENT_SHARE_GIFT, true);
    }
}
