/*
 * Cross-promotion button that stays hidden until a promoted app's icon has downloaded. Start hides
 * the button below a level threshold; otherwise it fetches an app from AppInstallChecker and hides
 * itself while the least-viewed icon downloads. IconDownloaded then shows the button, marks the
 * icon as viewed and prefetches the next least-viewed icon and interstitial. A click sends
 * analytics, then opens the store or the cross-promo UI, or shows a rewarded video when there is
 * no app.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AppPromoAdButton : CancelAutoPlayButton
{
	public Image img;
	public Animation anim;
	public bool directAppStore;

	private PromoApp myApp;

	public GameObject newGameFooter;
	private string iconUrl;
	
	void Awake ()
	{
		base.Awake();
		if(img == null) img = GetComponent<Image>();
		// The Animation is looked up on the Image's object, so img must resolve to a component
		// here.
		if(anim == null) anim = img.GetComponent<Animation>();
	}
	
	int GetMinCrossPromoteLevel()
	{
		// The check in Start is strictly less-than, so in the game scene a max level of 20 still
		// hides the button, while other scenes show it from 16.
		if (SceneManager.GetActiveScene().buildIndex == Constants.Levels.GAME) return 21;
		else return 16;
	}

	// Use this for initialization
	public void Start ()
	{
		if(UnlockManager.Instance.MaxLevelUnlocked < GetMinCrossPromoteLevel()){
			gameObject.SetActive(false);
			return;
		}
		if(newGameFooter != null) newGameFooter.SetActive(false);
		myApp = AppInstallChecker.Instance.GetAppToPromote();
		// Hidden even when an app exists; only IconDownloaded turns it back on. With no app it
		// stays hidden and the footer stays off.
		gameObject.SetActive(false);
		if(myApp != null) DownloadPromoAppIcons(myApp);
	}

	void DownloadPromoAppIcons(PromoApp app){
		myApp = app;
		if(newGameFooter != null){
			newGameFooter.SetActive(true);
			if(newGameFooter.GetComponentInChildren<Text>() != null){
				// The footer gets one of three localized words, picked at random each time.
				newGameFooter.GetComponentInChildren<Text>().text = TextStrings.Get(WelrinorRandom.pickRandom(Google2u.Localization.rowIds.ID_CUTE,Google2u.Localization.rowIds.ID_SWEET,Google2u.Localization.rowIds.ID_AWESOME));
			}
		}
		// Choosing the least-viewed URL spreads impressions across the app's icons.
		iconUrl = AppInstallChecker.Instance.GetLowestViewed(app.iconUrls);
		if(!string.IsNullOrEmpty(iconUrl)) DownloadImage.Instance.Download(iconUrl, IconDownloaded, false);
	}

    void CacheOnFile(Texture2D icon) {
        // Prefetch callback: the texture is never shown, so it is destroyed right away.
        Destroy(icon);
    }

	private void IconDownloaded(Texture2D icon)
	{
		// The this != null check stops the callback from touching the button if it was destroyed
		// before the download finished.
		if(icon != null && this != null){
			gameObject.SetActive(true);
			img.sprite = WelrinorUILib.SpriteFromTexture2d(icon);
			if(anim != null) anim.Play();

			// icon has been downloaded.. marked as viewed.
			if(!string.IsNullOrEmpty(iconUrl)) AppInstallChecker.Instance.Viewed(iconUrl);

			// Find Lowest viewed icon, if, found then download it so that it will be cached and picked up later.
			string lowestViewedIconUrl = AppInstallChecker.Instance.GetLowestViewed(myApp.iconUrls);
			if(!string.IsNullOrEmpty(lowestViewedIconUrl)) DownloadImage.Instance.DownloadValid(lowestViewedIconUrl, CacheOnFile, false);

			string interUrl = AppInstallChecker.Instance.GetLowestViewed(myApp.interstitialUrls);
			if(!string.IsNullOrEmpty(interUrl)) DownloadImage.Instance.DownloadValid(interUrl, CacheOnFile, false);
		}
	}
	
	protected override void OnClick ()
	{
		base.OnClick ();
		// Any scene other than the map is reported with the game label.
		WelrinorGoogleAnalytics.Instance.SendEventHit(Constants.Analytics.Buttons.CATEGORY, Constants.Analytics.Buttons.CROSSPROMO, SceneManager.GetActiveScene().buildIndex == Constants.Levels.MAP ?  Constants.Analytics.Buttons.MAP_CROSSPROMO_BUTTON : Constants.Analytics.Buttons.GAME_CROSSPROMO_BUTTON);
		WelrinorFirebaseAnalytics.SendButtonHit(SceneManager.GetActiveScene().buildIndex == Constants.Levels.MAP ?  Constants.Firebase.ViewedNameValues.MAP_CROSS_PROMO : Constants.Firebase.ViewedNameValues.GAME_CROSS_PROMO, Constants.Firebase.ViewedCategoryValues.WELRINOR_CROSS);

        if (myApp != null)
		{
            // Going straight to the store needs both the directAppStore flag and a tracked max
            // level of at least 41; otherwise the cross-promo dialog is shown.
            if(directAppStore && WelrinorGoogleAnalytics.Instance.GetMaxLevel() >= 41){
                CrossPromoUI.Instance.OpenApp(myApp);
            } else {
                CrossPromoUI.Instance.Show(myApp);
            }
		}
		else
		{
			AdvManager.Instance.ShowRewardedVideo(null);
		}
	}
}
