/*
 * Toggle button for the spin notification setting. It shows the on or off sprite, reads the stored
 * value on enable, and flips and stores it on each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinWheelNotificationToggleButton : Welrinor.WelrinorButtonInteractable{

    public Sprite on, off;
    public Image img;
    bool isOn;

    // Use this for initialization
    void Awake () {
        time = 0.3f;
        base.Awake();
        if(img == null)
        {
            img = GetComponent<Image>();
        }

    }

    private void OnEnable()
    {
        base.OnEnable();
        isOn = true;
        // Without saved user settings, the button shows on.
        if (Welrinor.WelrinorSetting.HasUserSetting)
        {
            isOn = Welrinor.WelrinorSetting.Instance.userSetting.spinNotificationOn;
        }
        SetSprite();
    }

    protected override void OnClick()
    {
        base.OnClick();
        isOn = !isOn;
        SetSprite();
        // This write goes through Instance.userSetting without the HasUserSetting check used in
        // OnEnable.
        Welrinor.WelrinorSetting.Instance.userSetting.spinNotificationOn = isOn;
    }

    void SetSprite()
    {
        img.sprite = isOn ? on : off;
    }
}
