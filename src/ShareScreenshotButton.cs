using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// Takes a photo of the screen and shares it with the game's text, through PhotoUI.
/// </summary>
public class ShareScreenshotButton : WelrinorButtonInteractable
{
    public Sprite shareSprite;

    protected new void OnEnable()
    {
        base.OnEnable();
        SetImage();
    }

    /// <summary>
    /// Shows the button's own share picture.
    /// </summary>
    protected void SetImage()
    {
        if (shareSprite != null)
        {
            GetComponent<Image>().sprite = shareSprite;
        }
    }

    protected override void OnClick()
    {
        base.OnClick();
        PhotoUI.Instance.Show(true);
    }
}
