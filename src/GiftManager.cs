using Welrinor;

/// <summary>
/// Gives the player gifts of lives, gems and boosts, and reports them.
/// </summary>
public class GiftManager : WelrinorSingleton<GiftManager>
{
    public void AddLife(int count, ReasonLabel reason)
    {
        WelrinorGoogleAnalytics.Client.SendEventHit("Lifes", "Added", reason.ToString(), count);
        WelrinorSingleton<ItemManager>.Instance.AddLife(count, false, true);
    }
}
