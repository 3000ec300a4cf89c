/*
 * Chooses the level-up billing SKU from the player's total in-app spend each time it is enabled.
 * No spend gives LevelUp1, up to 10 gives LevelUp2, and anything above gives LevelUp5.
 */
using UnityEngine;
using Welrinor;

public class LevelUpShop : InAppItem
{
    void OnEnable()
    {
        base.OnEnable();
        string sku = "LevelUp1";
        if (LocalAnalytics.Instance.GetDollarsInAppPurchase() == 0)
        {
            sku = "LevelUp1";
        }
        else if (LocalAnalytics.Instance.GetDollarsInAppPurchase() <= 10)
        {
            sku = "LevelUp2";
        }
        else
        {
            sku = "LevelUp5";
        }
        SetBillingId(sku);
    }
}
