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

    /// <summary>
    /// Gems given from a place on screen fly from there to the counter and count when they land.
    /// </summary>
    public void AddGems(int count, ReasonLabel reason, UnityEngine.Vector3? from = null)
    {
        if (from.HasValue && WelrinorSingletonSafe<GlobalCoinsUI>.HasInstance)
        {
            WelrinorSingletonSafe<GlobalCoinsUI>.Instance.AddCoins(from.Value, count);
        }
        else
        {
            WelrinorSingleton<ItemManager>.Instance.AddGems(count, reason);
        }
    }
}
