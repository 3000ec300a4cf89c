/*
 * A purchase dialog that starts hidden and is filled and tweened in by Initialize. It reports its
 * result through Closed, then tweens out and destroys itself. The buy button's label is the price,
 * so a buy click reports the price text, while ClosePressed reports an empty string.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WelrinorBuyDialogUI : MonoBehaviour, IWelrinorDialog {
    public WelrinorText titleText;
    public WelrinorText descriptionText;
    public WelrinorText price;
    public Image icon;
    public Welrinor.WelrinorDialogButton buyButton;
    [SerializeField] private WelrinorText bonusCoinTxt;
    [SerializeField] private GameObject ribbon;
    private PlaneTweener tweener;

    public Action<string> Closed = (string a) => { };
    public void SubscribeClosed(Action<string> subscriber) { Closed += subscriber; }

    void Awake() {
        tweener = GetComponent<PlaneTweener>();
        this.gameObject.SetActive(false);
    }

    public void Initialize(Sprite icon, string title, string description, string price, string bonusCoin = "", bool showRibbon = false) {
        this.gameObject.SetActive(true);

        if (icon != null) {
            this.icon.sprite = icon;
        }

        titleText.Set(title);
        descriptionText.Set(description);
        buyButton.Set(price, ButtonClicked);
        bonusCoinTxt.Set(bonusCoin);
        ribbon.SetActive(showRibbon);
        // Outside play mode the fields are filled, but no show tween starts.
        if (Application.isPlaying) {
            tweener.Show();
        }
    }

    public void ClosePressed() {
        ButtonClicked(string.Empty);
    }

    public void ButtonClicked(string text) {
        // Listeners are told before the close tween starts, and the object is destroyed only when
        // that tween finishes.
        Closed(text);

        tweener.Close(() => {
            Destroy(gameObject);
        });
    }
}
