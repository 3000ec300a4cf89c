/*
 * A general dialog that starts hidden and is then filled by Initialize. Initialize sets the texts,
 * an optional icon, the close button, and one button per non-empty label, then tweens the dialog
 * in. Its buttons and a change of active scene close it through ButtonClicked. ButtonClicked
 * raises Closed with a label, drops the scene-change hook and destroys the object after the close
 * tween.
 */
using Welrinor;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WelrinorDialogUI : MonoBehaviour, IWelrinorDialog {

    public Welrinor.WelrinorDialogButton buttonPrefab;
    public UnicodeText mainText;
    public UnicodeText titleText;
    public UnityEngine.UI.Button closeButton;
    public Transform buttonParent;
    public Image icon;
    public GameObject panel;
    public OverlayButtonController overlayBtnCtrl;
    public DisableWelrinorEscape disableEscape;

    private Vector3? overlayPosition;
    private PlaneTweener tweener;

    public Action<string> Closed = (string a) => { };
    public void SubscribeClosed(Action<string> subscriber) { Closed += subscriber; }

    void Start() {
        // Removing the handler before adding it keeps a single subscription, and both
        // ButtonClicked and OnDestroy remove it.
        SceneManager.activeSceneChanged -= CloseExitDialog;
        SceneManager.activeSceneChanged += CloseExitDialog;
    }

    public void Initialize(string title, string text, bool showCloseButton, string[] buttonsTextArr, Sprite icon,
        TweenMe.ShowEffect showEffect) {
        this.gameObject.SetActive(true);
        closeButton.gameObject.SetActive(showCloseButton);
        disableEscape.enabled = !showCloseButton;

        titleText.Set(title);
        mainText.Set(text);

        if (icon != null) {
            this.icon.sprite = icon;
        }

        // A null array adds no buttons, and null or empty labels are skipped, so a dialog can end
        // up with only the close button or with none at all.
        if (buttonsTextArr != null && buttonsTextArr.Length > 0) {
            foreach (string s in buttonsTextArr) {
                if (!string.IsNullOrEmpty(s)) {
                    Welrinor.WelrinorDialogButton newBtn = GameObject.Instantiate(buttonPrefab);
                    newBtn.transform.SetParent(buttonParent, false);
                    newBtn.gameObject.SetActive(true);
                    WelrinorLog.Dbg("WelrinorDialogUI. Setting button text:" + s);
                    newBtn.Set(s, ButtonClicked);
                }
            }
        }

        tweener.showEffect = showEffect;
        // The overlay button is moved only here, so ShowOverlayButton must run before the show
        // tween completes for its position to be used.
        tweener.Show(() => {
            if (overlayPosition != null) {
                overlayBtnCtrl.transform.position = overlayPosition.Value;
            }
        });
    }

    public void ButtonClicked(string text) {
        WelrinorLog.Dbg("WelrinorDialogUI. Button clicked:" + text);
        Closed(text);
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged -= CloseExitDialog;
        tweener.Close(() => {
            Destroy(gameObject);
        });
    }

    public void ShowOverlayButton(Vector2 position, OverlayButtonController.OverlayItem overlayItem, Action onClick) {
        if (overlayBtnCtrl != null) {
            // Only x and y come from the caller, and z is kept from the overlay's current
            // position.
            overlayPosition = new Vector3(position.x, position.y, overlayBtnCtrl.transform.position.z);
            overlayBtnCtrl.Show(overlayItem, onClick);
        }
    }

    /// <summary>
    /// Awake runs on Instantiate and hides the dialog until WelrinorDialog activates it. It also
    /// caches the tweener that Initialize needs.
    /// </summary>
    void Awake() {
        tweener = GetComponent<PlaneTweener>();
        this.gameObject.SetActive(false);
    }

    void OnDestroy() {
        SceneManager.activeSceneChanged -= CloseExitDialog;
    }

    public void CloseExitDialog(Scene current, Scene next) {
        ButtonClicked("Scene changed, hence closing popup");
    }
}
