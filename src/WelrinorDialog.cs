/*
 * A singleton that builds dialogs from three prefabs, parents each one under itself without
 * keeping world position, and initializes it. Only plain dialogs created by Show are linked to the
 * static Closed event, which receives the dialog's message and the label of the pressed button.
 */
using System;
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class WelrinorDialog : WelrinorSingletonSafe<WelrinorDialog> {
    public WelrinorDialogUI dialogUIPrefab;
    public WelrinorPackDialogUI dialogPackUIPrefab;
    public WelrinorBuyDialogUI dialogBuyUIPrefab;

    public WelrinorDialogUI Show(string text, string title = "",
        string[] buttonsText = null, bool showClose = true,
        Sprite icon = null, TweenMe.ShowEffect showEffect = TweenMe.ShowEffect.FromBottom) {

        WelrinorDialogUI newDialog = GameObject.Instantiate(dialogUIPrefab);
        newDialog.gameObject.SetActive(true);
        newDialog.transform.SetParent(transform, false);

        newDialog.Initialize(title, text, showClose, buttonsText, icon, showEffect);
        // Clone on a string returns the same instance, so listeners get the pressed label. The
        // null check covers the case where Closed has been set to null.
        newDialog.Closed += (string buttonText) => { if (Closed != null) { Closed(text, buttonText.Clone().ToString()); } };

        return newDialog;
    }

    public WelrinorPackDialogUI ShowBuyPack(SeasonalPackManager.PackType theme, Sprite icon, string text, BillingManager.Currency toReward, string title, string buttonsText) {
        WelrinorPackDialogUI newDialog = GameObject.Instantiate(dialogPackUIPrefab);
        newDialog.transform.SetParent(transform, false);
        newDialog.gameObject.SetActive(true);
        newDialog.InitializeBoost(theme, icon, title, text, toReward, buttonsText);
        return newDialog;
    }

    public WelrinorBuyDialogUI ShowBuy(Sprite icon, string title, string description, string price, BillingManager.Currency toReward, string bonusCoin = "", bool showRibbon = false) {
        WelrinorBuyDialogUI buyDialog = GameObject.Instantiate(dialogBuyUIPrefab);
        buyDialog.transform.SetParent(transform, false);
        buyDialog.gameObject.SetActive(true);
        buyDialog.Initialize(icon, title, description, price, bonusCoin, showRibbon);
        return buyDialog;
    }

    /// <summary>
    /// Closed starts as an empty delegate, so it can be invoked even with no subscribers.
    /// </summary>
    public static Action<string, string> Closed = (string a, string b) => { };
}
