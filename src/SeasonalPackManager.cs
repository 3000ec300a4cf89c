using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;

/// <summary>
/// The seasons that bring their own pack, and which packs the player has bought.
/// </summary>
public class SeasonalPackManager : WelrinorSingleton<SeasonalPackManager>
{
    public enum PackType
    {
        NONE,
        WELCOME,
        PREMIUM,
        INDEPENDENCE,
        CHRISTMAS
    }

    private const string PP_KEY_PURCHASED = "SeasonalPackManager.Purchased.";

    /// <summary>
    /// The Christmas season is December, by the game's clock.
    /// </summary>
    public bool IsChristmas
    {
        get { return AppConfig.TEST_CHRISTMAS || UnbiasedTime.Instance.Now().Month == 12; }
    }

    /// <summary>
    /// The Independence Day season is the first week of July.
    /// </summary>
    public bool IsIndependence
    {
        get
        {
            var now = UnbiasedTime.Instance.Now();
            return now.Month == 7 && now.Day <= 7;
        }
    }

    public bool IsPackPurchased(PackType pack)
    {
        return ObscuredPrefs.GetInt(PP_KEY_PURCHASED + pack, 0) == 1;
    }

    public void SetPackPurchased(PackType pack)
    {
        ObscuredPrefs.SetInt(PP_KEY_PURCHASED + pack, 1);
    }

    /// <summary>
    /// The pack that a product id sells, if it is a pack.
    /// </summary>
    public static bool TryGetPack(string sku, out PackType pack)
    {
        switch (sku)
        {
            case "WelcomePack": pack = PackType.WELCOME; return true;
            case "PremiumPack": pack = PackType.PREMIUM; return true;
            case "IndependencePack": pack = PackType.INDEPENDENCE; return true;
            case "ChristmasPack": pack = PackType.CHRISTMAS; return true;
        }
        pack = PackType.NONE;
        return false;
    }
}
