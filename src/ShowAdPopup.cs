/*
 * Decides which popup, if any, appears when this component starts. The coroutine first shows a
 * forced ad and waits for pending gifts to finish. It then gives level-milestone popups priority.
 * Only if none applies, and the level, play time and global gap checks pass, does ShowPopup try a
 * sale, cross-promotion, Facebook prompt, interstitial or purchase offer in that order. Each
 * candidate's last show time is kept under a key through CheckDeltaTime and SetTime.
 */
using UnityEngine;
using Welrinor;
using System;
using rowIds = Google2u.Localization.rowIds;
using System.Collections;
using System.Linq;
using DG.Tweening;

public class ShowAdPopup : MonoBehaviour
{
	/// <summary>
	/// Event keys whose readiness and rearm hours are managed by WelrinorEventManager.
	/// </summary>
	const string fbPopupKeyEvent                   = "FbAdPopup";
	const string fbConnectPopupKeyEvent            = "FbConnectPopupKeyEvent";
	[SerializeField]
	private WelrinorButtonInteractable spinWheelButton;
	
	[SerializeField]
	private LocalGiftUI localGiftButton;

	/// <summary>
	/// Set by the forced ad at the start, and blocks a second interstitial in the same run.
	/// </summary>
	bool advertisementShown;
	/// <summary>
	/// When the config toggle is on for iPhone, this flips on each run, so interstitials alternate
	/// for players at level 50 or below.
	/// </summary>
	bool adShowIosToggle = false;

	float FIRST_POPUP_DELAY      = 10; // 10 seconds total play time required
	float MIN_POPUP_GAP          = 60; // 1 min of gap between popups
	float MIN_SALE_OR_IAP_POPUP_GAP = 600; // 10 min of gap between sale or iap popups
	/// <summary>
	/// Scales the configured minimum ad gap.
	/// </summary>
	float AdvGapMulti            = 1;
	string anyPopupKey           = "AnyPopup";
	string salePopupKey          = "SalePopup";
	string crossPromoKey         = "CrossPromoPopup";
	string iapPopupKey           = "IapPopup";
	// Use this for initialization
	void Start ()
	{
		advertisementShown = false;
		AdvGapMulti        = 1;
		// Each condition multiplies the gap by 0.85, so a long-time player gets 0.7225. For
		// example, a configured gap of 120 seconds becomes about 86.7.
		if( LocalAnalytics.Instance.GetAppSessionCount() > 15 ){
			AdvGapMulti *= 0.85f;
		}
		if( UniRate.Instance.usedDays > 5 ){
			AdvGapMulti *= 0.85f;
		}

		StartCoroutine( ShowPopupCoroutine() );
		Resources.UnloadUnusedAssets();
	}

	void OnDisable ()
	{
		StopAllCoroutines();
	}

	IEnumerator ShowPopupCoroutine() {
		yield return new WaitForSeconds( 0.8f );

		advertisementShown = AdvLocationManager.Instance.ShowAd( AdLocation.MAP_FORCE );

		GiftUI.Instance.AwardPendingGifts();
		// Popups wait until the gift award flow is finished.
		yield return new WaitUntil( GiftUI.Instance.IsNotAwardingGift );

		if( ConfigDownloader.Instance.config.setting.EnableAdShowIosToggle && Application.platform == RuntimePlatform.IPhonePlayer ){
			adShowIosToggle = !adShowIosToggle;
		}
		else {
			adShowIosToggle = true;
		}

		// The short-circuit order matters: a milestone popup or an admin gift stops the general
		// popups for this run.
		if ((!ShowLevelSpecificPopups())
			&& (!AdminGiftChecker.Instance.AwardGiftIfAny())
			&& UnlockManager.Instance.MaxLevelUnlocked >= 8
			&& LocalAnalytics.Instance.GetSessionPlayTimeInSeconds() > FIRST_POPUP_DELAY
			&& CheckDeltaTime( anyPopupKey, MIN_POPUP_GAP )) {
			ShowPopup();
		}
	}

	/// <summary>
	/// Checked in priority order. The first match shows its popup, marks the reward handled where
	/// relevant, and returns true.
	/// </summary>
	bool ShowLevelSpecificPopups()
	{
		//Play Gift
		if ( LevelSelectController.NewUnlockedLevel == 9 && UnlockManager.Instance.MaxLevelUnlocked == 9 && !LevelSelectController.NewLevelRewardRecieved ) {
			PlayGiftManager.Instance.MarkReady();
			var dialog = WelrinorDialog.Instance.Show( TextStrings.Get( rowIds.ID_COLLECT_GIFT), TextStrings.Get( rowIds.ID_TREASURE), null, false, SpriteLoader.Instance.others.giftBox, TweenMe.ShowEffect.FromBottom );
			Vector2 highlightedItemPos = localGiftButton.transform.position;
			dialog.ShowOverlayButton( highlightedItemPos, OverlayButtonController.OverlayItem.FREE_TREASURE, ()=>{
				localGiftButton.ButtonClicked();
			});
			LevelSelectController.needShowPlayDialog = false;
			LevelSelectController.NewLevelRewardRecieved = true;
			return true;
		}

		//Spin Wheel
		if ( LevelSelectController.NewUnlockedLevel == 15 && UnlockManager.Instance.MaxLevelUnlocked == 15 && !LevelSelectController.NewLevelRewardRecieved ) {
			var dialog = WelrinorDialog.Instance.Show( TextStrings.Get( rowIds.ID_COLLECT_SPINWHEEL), TextStrings.Get( rowIds.ID_MAGIC_WHEEL), null, false, SpriteLoader.Instance.mapIcon.spinWheel, TweenMe.ShowEffect.FromBottom );
			Vector2 highlightedItemPos = new Vector2(spinWheelButton.transform.position.x, spinWheelButton.transform.position.y);
			dialog.ShowOverlayButton( highlightedItemPos, OverlayButtonController.OverlayItem.SPIN_WHEEL, ()=>{
				spinWheelButton.FireClick();
			});
			LevelSelectController.needShowPlayDialog = false;
			LevelSelectController.NewLevelRewardRecieved = true;
			return true;
		}

		// Offers the welcome pack only when the newly unlocked level is the current maximum, the
		// level is in the welcome-pack list, and the pack is unbought.
		if ( UnlockManager.WELCOME_PACK_LEVEL.Contains(LevelSelectController.NewUnlockedLevel) && LevelSelectController.NewUnlockedLevel == UnlockManager.Instance.MaxLevelUnlocked && !SeasonalPackManager.Instance.IsPackPurchased( SeasonalPackManager.PackType.WELCOME ) ) {
			BuyDialog.Instance.BuyItem( "WelcomePack", stopTime : false, source : "MapAdPopup" ) ;
			return true;
		}

		if ( WelrinorReachability.Instance.IsReachable && ( UniRate.Instance.ShouldPromptForRating() || ( !UniRate.Instance.ratedThisVersion && UnlockManager.RATE_LEVELS.Contains(GlobalData.GetCurrentLevel()) ) ) ) {
			RateDialog.Instance.Prompt();
			return true;
		}

		return false;
	}

	void ShowPopup()
	{
		bool popupShown = false;
		// The premium factor is turned into a percentage between 10 and 90. For example, 0.5 gives
		// 50.
		float factor    = Mathf.Clamp( 100*AdvManager.Instance.GetPremimumFactor(), 10, 90 );; // 10% to 90%
		DailySale.SaleInfo iapSale = SaleManager.Instance.GetIAPSaleInfo();
		if ( !popupShown && iapSale != null && WelrinorRandom.getRandomWeightageBool( factor ) && CheckDeltaTime( salePopupKey, MIN_SALE_OR_IAP_POPUP_GAP ) ) {
			popupShown = true;
			SetTime( salePopupKey );
			PopupCanvas.Instance.Show( PopupCanvas.PopupType.DIAMOND_SHOP, "MapAdPopup.Sale" );
		}

		float crossPromoFactor = Mathf.Clamp( 100*AdvManager.Instance.GetPremimumFactor(), 20, 60 ); // 20% to 60%
		// The cross-promo gap in seconds scales with the premium factor. For example, 0.5 gives
		// 120 seconds. The popup counts as shown only if there is an app to promote.
		if ( !popupShown && UnlockManager.Instance.MaxLevelUnlocked >= 16 && WelrinorRandom.getRandomWeightageBool( crossPromoFactor ) && CheckDeltaTime( crossPromoKey, AdvManager.Instance.GetPremimumFactor()*240 ) ) {
			PromoApp app = AppInstallChecker.Instance.GetAppToPromote();
			if ( app != null ) {
				popupShown = true;
				SetTime( crossPromoKey );
				CrossPromoUI.Instance.Show( app );
			}
		}

		if ( !popupShown && UnlockManager.Instance.MaxLevelUnlocked >= 399 && FacebookManager.HasInstance && !FacebookManager.Instance.IsLoggedIn && WelrinorEventManager.Instance.IsReady( fbConnectPopupKeyEvent ) ) {
			// Showing the connect prompt rearms the event for 96 hours.
			WelrinorEventManager.Instance.ResetRegisterEventHours( fbConnectPopupKeyEvent, 96 );
			FBConnectUI.Instance.Show();
			popupShown = true;
		}

		if ( !popupShown
			 && UnlockManager.Instance.MaxLevelUnlocked >= 10
			 && FacebookManager.Instance.IsLoggedIn
			 && WelrinorEventManager.Instance.IsReady( fbPopupKeyEvent )
			 && FbAppRequestManager.Instance.LastInvitedHoursGap(80) ) {
			string yesText = TextStrings.Get( rowIds.ID_YES );
			popupShown = true;

			// The invite popup rearms for 40 hours, and only a press of the yes button sends
			// invites.
			WelrinorEventManager.Instance.ResetRegisterEventHours( fbPopupKeyEvent, 40 );

			string text = Communicator.FbInviteDialog();
			string title = TextStrings.Get( rowIds.ID_SOCIAL_REWARD_FB_INVITE );
			WelrinorDialog.Instance.Show( text, title, new string[]{ yesText }, true, null, TweenMe.ShowEffect.FromBottom ).Closed +=
				delegate(string button) {
					if ( button == yesText ) {
						FbAppRequestManager.Instance.InviteAll();
					}
				};
		}

		// A higher premium factor lowers the interstitial chance. For example, 0.5 gives a 45%
		// chance.
		float advertFactor = 1 - AdvManager.Instance.GetPremimumFactor();
		if( !popupShown && !advertisementShown && UnlockManager.Instance.MaxLevelUnlocked >= UnlockManager.MIN_LEVEL_FOR_AD && WelrinorRandom.getRandomWeightageBool( 90 * advertFactor ) && ShowAdvertisement() )
		{
			popupShown = true;
		}
		if ( !popupShown && UnlockManager.Instance.MaxLevelUnlocked >= 11 && WelrinorRandom.getRandomWeightageBool( factor * 60 ) && CheckDeltaTime( iapPopupKey, MIN_SALE_OR_IAP_POPUP_GAP ) ) {
			popupShown = true;
			SetTime( iapPopupKey );
			BuyDialog.Instance.BuyItem( WelrinorRandom.getRandomBool() ? BuyDialog.Instance.GetProbableGoldSku() : BuyDialog.Instance.GetProbableProductSku(), stopTime : false, source : "MapAdPopup" );
		}
		
		// Only a shown popup restarts the global gap, so an empty run lets the next run try again.
		if ( popupShown ) {
			SetTime( anyPopupKey );
		}
		else {
			WelrinorLog.Warn( "No popup to show" );
		}
	}

	bool CheckDeltaTime( string key, float second )
	{
		// A key that was never set falls back to DateTime.MinValue, so its first check always
		// passes.
		return ( System.DateTime.UtcNow.Subtract( InMemoryMap.Instance.Get<System.DateTime>( key, System.DateTime.MinValue ) ).TotalSeconds > second );
	}

	void SetTime( string key ){
		InMemoryMap.Instance.Set( key, System.DateTime.UtcNow );
	}

	bool ShowAdvertisement() {
		// Returns true once the minimum gap has passed, even when the iOS toggle holds the
		// interstitial back. ShowPopup then counts the slot as used.
		if( AdvManager.Instance.GetLastAdShownDeltaSec() > ConfigDownloader.Instance.config.setting.MinGap*AdvGapMulti ) {
			if( adShowIosToggle || UnlockManager.Instance.MaxLevelUnlocked > 50 ){
				AdvManager.Instance.ShowInterstitial();
			}

			return true;
		}
		return false;
	}

}
