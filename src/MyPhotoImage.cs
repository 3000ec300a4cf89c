/*
 * Shows the player's leaderboard photo on an Image, refreshing on enable and whenever leaderboard
 * data refreshes. The border size depends on whether a photo is shown.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class MyPhotoImage : MonoBehaviour
{
    private Image img;

    public bool onlyFbPhoto;

    [SerializeField] private SetBorder borderCtrl;
    [SerializeField] private float borderFB = -10;
    [SerializeField] private float borderGuest = -10;

    private void Awake()
    {
        img = GetComponent<Image>();
    }

    private void OnEnable()
    {
        MogasLBCanvas.DataRefreshed -= DownloadMyImage;
        MogasLBCanvas.DataRefreshed += DownloadMyImage;
        DownloadMyImage();
    }

    private void OnDisable()
    {
        MogasLBCanvas.DataRefreshed -= DownloadMyImage;
    }

    private void DownloadMyImage()
    {
        // When onlyFbPhoto is set, a valid photo that isn't from Facebook falls back to the guest
        // case.
        if (this != null && DownloadImage.Instance.IsValidTex2D(MogasLBCanvas.Instance.MyPhoto) &&
                (!onlyFbPhoto || (onlyFbPhoto && MogasLBCanvas.Instance.IsFbPhoto)))
        {
            img.overrideSprite = WelrinorUILib.SpriteFromTexture2d(MogasLBCanvas.Instance.MyPhoto);
            SetBorder(borderFB);
        }
        else
        {
            // Clearing the override makes the Image show its own sprite again.
            img.overrideSprite = null;
            SetBorder(borderGuest);
        }
    }

    private void SetBorder(float border)
    {
        if (borderCtrl == null)
        {
            return;
        }

        borderCtrl.SetNewBorder(border);
    }
}
