/*
 * Singleton panel that promotes another app. Show fills the title and description; outside English
 * it uses a localized title and the RTL-fixed app name. It also picks a random promo line and asks
 * AppInstallChecker for the least viewed interstitial URL. When that image downloads, the previous
 * texture is freed, the view is recorded and the image is shown. Close tweens out and then frees
 * the texture. Click and OpenApp send the user to the app's store page.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using rowIds = Google2u.Localization.rowIds;

public class CrossPromoUI : WelrinorSingletonSafe<CrossPromoUI>
{
    public PlaneTweener myTweener;
    public UnicodeText titleText;
    public UnicodeText descriptionText;
    public UnicodeText myPromoText;
    public Image img;

    /// <summary>
    /// Texture owned by this panel; Clean destroys it when the panel closes or a new image arrives.
    /// </summary>
    Texture2D downloadedInterstitial;
    /// <summary>
    /// Handle of a LeanTween call that CancelTween cancels when set.
    /// </summary>
    int? loadViewTimeout;
    PromoApp myApp;

    void Awake()
    {
        base.Awake();
        myTweener.gameObject.SetActive(false);
    }

    public void Show(PromoApp app)
    {
        myApp = app;
        if (TextStrings.Instance.IsEnglish())
        {
            titleText.Set(app.name);
            descriptionText.Set(app.description);
        }
        else
        {
            titleText.Set(TextStrings.Get(rowIds.ID_UNLOCKED));
            descriptionText.Set(app.name.FixRTL());
        }
        myPromoText.Set(TextStrings.Get(WelrinorRandom.pickRandom(rowIds.ID_NEWAPP_1, rowIds.ID_NEWAPP_2)));

        string interstitialUrl = AppInstallChecker.Instance.GetLowestViewed(app.interstitialUrls);
        if (!string.IsNullOrEmpty(interstitialUrl))
        {
            // The callback can arrive after Show returns, so the panel tweens in first and the
            // image is swapped in later.
            DownloadImage.Instance.DownloadValid(interstitialUrl, (Texture2D tex2D) =>
            {
                Clean();
                downloadedInterstitial = tex2D;
                AppInstallChecker.Instance.Viewed(interstitialUrl);
                img.overrideSprite = WelrinorUILib.SpriteFromTexture2d(tex2D);
            });
        }
        myTweener.Show();
    }

    public void Close()
    {
        if (this != null && myTweener != null)
        {
            myTweener.Close(Clean);
        }
    }

    void Clean()
    {
        if (this != null && downloadedInterstitial != null)
        {
            img.overrideSprite = null;
            Destroy(downloadedInterstitial);
        }
    }

    void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }

    void ViewLoaded()
    {
        CancelTween();
        WelrinorLoading.Instance.Hide();
    }

    string GetGoogleStoreUrl(string path, string toApp, string fromApp)
    {
        var url = string.Format("{0}?id={1}&referrer=utm_source%3Dcalvolin%26utm_medium%3Dinappcross%26utm_campaign%3D{2}", path, toApp, fromApp);
        WelrinorLog.Info("Store Url = " + url);
        return url;
    }

    void CancelTween()
    {
        if (loadViewTimeout != null)
        {
            LeanTween.cancel(loadViewTimeout.Value);
        }
    }

    public void OpenApp(PromoApp toOpen)
    {
        if (toOpen == null)
        {
            return;
        }
        // OpenApp stops here whenever BuyDialog.ShowEnableInternet returns true.
        if (BuyDialog.Instance.ShowEnableInternet())
        {
            return;
        }

        try
        {
            // Amazon builds with an Amazon package try the amzn scheme first and fall back to the
            // web link. If that fallback also throws, the outer catch opens the Play web URL. All
            // other builds open the Play market URL, with the same outer fallback.
            if (WelrinorLibSetting.IsAmazon() && !string.IsNullOrEmpty(toOpen.amazonPackage))
            {
                try
                {
                    Application.OpenURL("amzn://apps/android?p=" + toOpen.amazonPackage);
                }
                catch (System.Exception)
                {
                    Application.OpenURL("https://www.amazon.com/gp/mas/dl/android?" + toOpen.amazonPackage);
                }
            }
            else
            {
                Application.OpenURL(GetGoogleStoreUrl("market://details", toOpen.package, Communicator.PACKAGE));
            }
        }
        catch (System.Exception)
        {
            Application.OpenURL(GetGoogleStoreUrl("https://play.google.com/store/apps/details", toOpen.package, Communicator.PACKAGE));
        }
    }

    public void Click()
    {
        if (myApp != null)
        {
            OpenApp(myApp);
        }
    }
}
