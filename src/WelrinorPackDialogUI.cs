/*
 * A pack offer dialog that InitializeBoost fills with the reward, sale pricing and theme before
 * tweening it in. The heart figures come from the current life cap plus the pack's hearts, and the
 * lives description depends on whether ads can be shown. The buy button only raises Closed with
 * its label. The dialog closes and destroys itself only through ClosePressed, which first raises
 * Closed with an empty string.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Google2u;
using Welrinor;
using TMPro;

public class WelrinorPackDialogUI : MonoBehaviour, IWelrinorDialog {
    public TextMeshProUGUI heartOld;
    public TextMeshProUGUI heartNew;
    public TextMeshProUGUI heartIncrease;
    public TextMeshProUGUI bombCount;
    public TextMeshProUGUI colorCount;
    public TextMeshProUGUI infiniteLifeText;
    public UnicodeText mainText;
    public UnicodeText titleText;
    public UnicodeText oldPriceText;
    public Welrinor.WelrinorDialogButton buyButton;
    public PackThemeItem[] themedItems;
    public PackThemeUIController[] themeUIController;
    [SerializeField] private UnicodeText heartIncDescription;
    [SerializeField] private UnicodeText infiniteLifeDescription;
    [SerializeField] private GameObject noadsObj;
    [SerializeField] private PackSaleFooter saleFooter;
    private PlaneTweener tweener;

    public Action<string> Closed = (string a) => { };
    public void SubscribeClosed(Action<string> subscriber) { Closed += subscriber; }

    public void InitializeBoost(SeasonalPackManager.PackType theme, Sprite icon, string title, string text, BillingManager.Currency packReward, string buyText) {
        this.gameObject.SetActive(true);

        titleText.Set(title);
        mainText.Set(text);
        buyButton.Set(buyText, ButtonClicked);
        heartOld.text = ItemManager.CapOfLife.getNumberString(true);
        // With a cap of 5 and a pack of 3 hearts, the three texts read 5, 8 and +3, as formatted
        // by getNumberString.
        heartNew.text = (ItemManager.CapOfLife + packReward.Hearts).getNumberString(true);
        heartIncrease.text = "+" + packReward.Hearts.getNumberString(true);
        heartIncDescription.Set(TextStrings.GetFmt(Localization.rowIds.ID_WELCOME_PACK_LIVES, heartOld.text, heartNew.text));
        infiniteLifeDescription.Set(AdvManager.Instance.CanShowAds() ? TextStrings.Get(Localization.rowIds.ID_WELCOME_PACK_RED) : TextStrings.Get(Localization.rowIds.ID_WELCOME_PACK_BLUE));
        bombCount.text = "x" + packReward.Bomb.getNumberString(true);
        colorCount.text = "x" + packReward.Colorful.getNumberString(true);
        // For example, 24 hours shows as 24h.
        infiniteLifeText.text = packReward.InfiniteLifeHours + "h";
        oldPriceText.gameObject.SetActive(false);
        // On the sale path, GetNewPrice builds an old price from the buy text using a factor from
        // pickRandom. That price is shown only when it differs from the buy text. The sale footer
        // counter and the no-ads badge wait until the show tween finishes.
        if (WelrinorRandom.getRandomWeightageBool(80)) {
            oldPriceText.Set(buyText.GetNewPrice(WelrinorRandom.pickRandom(2f, 2f, 3f)));
            oldPriceText.gameObject.SetActive(oldPriceText.Get() != buyText);
            tweener.Show(() => {
                saleFooter.StartCounter();
                noadsObj.gameObject.SetActive(theme == SeasonalPackManager.PackType.WELCOME && AdvManager.Instance.CanShowAds());
            });
        }
        else {
            // Without the sale, the footer is hidden and the no-ads badge is set at once rather
            // than after the tween.
            saleFooter.gameObject.SetActive(false);
            tweener.Show();
            noadsObj.gameObject.SetActive(theme == SeasonalPackManager.PackType.WELCOME && AdvManager.Instance.CanShowAds());
        }

        // The theme is applied after the show tween has started, to every non-null themed item and
        // to every controller.
        SetTheme(theme);
    }

    public void ClosePressed() {
        ButtonClicked(string.Empty);
        tweener.Close(() => {
            Destroy(gameObject);
        });
    }

    public void ButtonClicked(string text) {
        Closed(text);
    }

    public void SetTheme(SeasonalPackManager.PackType newTheme) {
        if (themedItems != null) {
            foreach (var item in themedItems) {
                if (item != null) {
                    item.SetTheme(newTheme);
                }
            }
        }

        if (themeUIController != null && themeUIController.Length > 0) {
            for (int i = 0; i < themeUIController.Length; i++) {
                themeUIController[i].SetTheme(newTheme);
            }
        }

    }

    void Awake() {
        tweener = GetComponent<PlaneTweener>();
        this.gameObject.SetActive(false);
    }
}
