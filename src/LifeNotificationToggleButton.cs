/*
 * Toggles life notifications. On enable it reads the saved flag, defaulting to on when no user
 * setting exists. A click flips the flag, shows the matching on/off sprite and writes it back to
 * the user setting.
 */
using UnityEngine;
using Welrinor;
using Google2u;
using UnityEngine.UI;

public class LifeNotificationToggleButton : WelrinorButtonInteractable
{
    public Sprite on;
    public Sprite off;
    public Image img;
    private bool isOn;

    void Awake() {
        time = .3f;
        base.Awake();
        // Without an assigned image, the button's own Image is used.
        if (img == null) {
            img = GetComponent<Image>();
        }
    }

    void OnEnable() {
        base.OnEnable();
        isOn = true;
        if (WelrinorSetting.HasUserSetting) {
            isOn = WelrinorSetting.Instance.userSetting.lifeNotificationOn;
        }
        SetSprite();
    }

    protected override void OnClick()
    {
        base.OnClick();
        isOn = !isOn;
        SetSprite();
        WelrinorSetting.Instance.userSetting.lifeNotificationOn = isOn;
    }

    void SetSprite() {
        img.sprite = isOn? on : off;
    }
}
