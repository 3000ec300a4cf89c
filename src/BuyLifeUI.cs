/*
 * Shows the buy-lives panel and keeps it in step with the player's lives. On enable it subscribes
 * to ItemManager.LifeChanged and redraws at once. Each redraw picks the description text, and
 * shows or hides the buy button, its grandparent and the timer, depending on whether lives are
 * full, zero or partly used. Every update tick rewrites the time-to-full text. BuyLife charges the
 * cost stored at the last redraw, so the price paid matches the one shown. On success it fills
 * lives to the cap and closes after one second; otherwise it opens the gem shop.
 */
using Google2u;
using Welrinor;
using UnityEngine;
using rowIds = Google2u.Localization.rowIds;

public class BuyLifeUI : WelrinorUpdater
{
    public WelrinorText costText;
    PlaneTweener tweener;
    public WelrinorText lifeCount;
    public WelrinorText timer;
    public WelrinorText description;
    public GameObject buyButton;

    int offeredCost;
    float configAdjustFactor = 1;

    void Awake()
    {
        tweener = GetComponent<PlaneTweener>();
        // The factor is read once here, so a later change in AppConfig does not alter the price
        // until the component is created again.
        configAdjustFactor = AppConfig.ConfigAdjustFactor;
    }

    void OnEnable()
    {
        base.OnEnable();
        // Removing before adding stops the handler from being registered twice if OnEnable runs
        // again without an OnDisable in between.
        ItemManager.LifeChanged -= CheckLifeStatus;
        ItemManager.LifeChanged += CheckLifeStatus;

        CheckLifeStatus();
    }

    void OnDisable()
    {
        base.OnDisable();
        ItemManager.LifeChanged -= CheckLifeStatus;
    }

    void CheckLifeStatus()
    {
        if (ItemManager.Instance.IsLifeFull())
        {
            description.Set(TextStrings.Get(rowIds.ID_LIFE_FULL));
            // The button's grandparent is hidden as well, so the whole purchase row disappears
            // while lives are full.
            buyButton.transform.parent.parent.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(false);
            timer.gameObject.SetActive(false);
        }
        else
        {
            if (ItemManager.Instance.GetLife() == 0)
            {
                description.Set(TextStrings.Get(rowIds.ID_OUT_OF_LIVES));
            }
            else
            {
                description.Set(TextStrings.Get(rowIds.ID_BUY_FULL_LIFE_TEXT));
            }

            if (costText != null)
            {
                // offeredCost is refreshed only here and only when costText is assigned; BuyLife
                // spends this stored value.
                offeredCost = GetCost();
                costText.Set(offeredCost.ToString());
            }

            buyButton.transform.parent.parent.gameObject.SetActive(true);
            buyButton.gameObject.SetActive(true);
            timer.gameObject.SetActive(true);
        }

        lifeCount.Set(ItemManager.Lifes + "/" + ItemManager.CapOfLife);
    }

    protected override void WelrinorUpdate()
    {
        timer.Set(TextStrings.Get(rowIds.ID_TIME_TO_FULL) + " " + ItemManager.Instance.GetTimeToFullLife().ToWelrinorString());
    }

    public void Close()
    {
        // Unity's overloaded this != null is false for a destroyed component, so a delayed Close
        // that fires after destruction does nothing.
        if (this != null && tweener != null)
        {
            tweener.Close();
        }
    }

    public void BuyLife()
    {
        if (ItemManager.Instance.TrySpendGems(offeredCost, ReasonLabel.LifeBuy))
        {
            GiftManager.Instance.AddLife(ItemManager.CapOfLife, ReasonLabel.LifeBuy);
            // setUseEstimatedTime makes the one-second delay run on real time, so it still
            // completes when Time.timeScale is 0.
            LeanTween.delayedCall(gameObject, 1, Close).setUseEstimatedTime(true);
        }
        else
        {
            PopupCanvas.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP, Constants.Analytics.PurchaseSource.LIFE);
        }
    }

    int GetCost()
    {
        // The cast truncates; for example, a factor of 1.5 and a cost of 11 give 16.5, which
        // becomes 16.
        return (int)(configAdjustFactor * AppConfig.FULL_LIFE_COST);
    }
}
