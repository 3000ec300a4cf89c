/*
 * Presents store purchase dialogs and picks which store product to offer a player. BuyItem runs a
 * gate before showing any dialog: ShowEnableBilling first calls ShowEnableInternet, and either one
 * can show its own notice instead of the purchase dialog. The per-SKU lookups (icon, title,
 * description, bonus, theme) fill in the dialog content. The dialog's close callback starts the
 * purchase. If the caller stopped game time, the same close callback restarts it.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;
using System;

public class BuyDialog : WelrinorSingleton<BuyDialog>
{
	/// <summary>
	/// Returns true when an offline notice was shown, so callers can stop what they were doing.
	/// </summary>
	public bool ShowEnableInternet() {
		if (WelrinorReachability.Instance.IsOffline) {
			WelrinorDialog.Instance.Show( TextStrings.Get( rowIds.ID_NO_INTERNET ), Communicator.GAME_NAME.FixRTL(), null, true, null, TweenMe.ShowEffect.FromBottom );
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks for an offline device first, so a player without a connection sees the internet
	/// notice rather than the billing one. Returns true whenever any notice was shown.
	/// </summary>
	public bool ShowEnableBilling(bool stopTime = false) {
		if (!UM_InAppPurchaseManager.Client.IsConnected) {
			if (ShowEnableInternet()) {
				return true;
			}
			if (stopTime) {
				TimeScalor.Instance.StopTime();
			}
			string title = TextStrings.Get( rowIds.ID_ENABLE_IAP );
			string text = TextStrings.Get( rowIds.ID_ENABLE_BILLING );
			// Closing the notice resumes time only if this call paused it, then retries billing
			// initialization.
			WelrinorDialog.Instance.Show( text, title, null, true, null, TweenMe.ShowEffect.FromBottom ).Closed += (buttonText => {
				if (stopTime) {
					TimeScalor.Instance.StartTime();
				}
				BillingManager.Instance.Initialize();
			});
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns null when a notice was shown or the SKU is unknown to the store client. Otherwise it
	/// returns the open dialog. Empty title or message arguments are replaced by the per-SKU
	/// localized text.
	/// </summary>
	public IWelrinorDialog BuyItem( string itemSku, string title = null, string message = null, bool stopTime = true, string source = "" ) {
		if ( ShowEnableBilling( stopTime ) ) {
			return null;
		}
		UM_InAppProduct item = UM_InAppPurchaseManager.GetProductById(itemSku);
		if (item == null) {
			WelrinorLog.Error( this.gameObject.name + " : " + "Invalid sku:" + itemSku );
			return null;
		}
		if (string.IsNullOrEmpty(title)) {
			title = GetItemTitle( itemSku );
		}
		if (string.IsNullOrEmpty(message)) {
			message = GetItemDescription( itemSku );
		}
		// The localized price is the buy button's label, and the close handler uses it to
		// recognise which button was pressed.
		string buyText = item.LocalizedPrice.FixRTL();

		// Time stays paused until the close handler below runs.
		if (stopTime) {
			TimeScalor.Instance.StopTime();
		}

		IWelrinorDialog dialog = null;
		// The four pack SKUs get the themed pack layout. Every other SKU gets the plain buy layout
		// with a bonus amount.
		if (itemSku == "WelcomePack" || itemSku == "PremiumPack" || itemSku == "IndependencePack" || itemSku == "ChristmasPack") {
			dialog = WelrinorDialog.Instance.ShowBuyPack(GetTheme(itemSku), GetItemIcon(itemSku), message, BillingManager.Instance.GetRewardNumber( itemSku ), title, buyText);
		}
		else {
			bool showBonusInPrice = !(itemSku == "LevelUp1" || itemSku == "LevelUp2" || itemSku == "LevelUp5");
			int bonusCoin = GetBonusCoin(itemSku);
			showBonusInPrice = bonusCoin > 0;
			dialog = WelrinorDialog.Instance.ShowBuy(GetItemIcon(itemSku), title, message, buyText, BillingManager.Instance.GetRewardNumber( itemSku ), bonusCoin.ToString(), showBonusInPrice );
		}
		// A purchase starts only when the pressed button's text equals the price label, so
		// dismissing the dialog just resumes time. The source is prefixed with "BuyDialog." so
		// analytics can tell where the purchase came from.
		dialog.SubscribeClosed(buttonText => {
			if (!string.IsNullOrEmpty(buttonText) && buttonText.Equals(buyText)) {
				BillingManager.Instance.Purchase( item.id, "BuyDialog." + source );
			}
			if (stopTime) {
				TimeScalor.Instance.StartTime();
			}
		});
		return dialog;
	}

	/// <summary>
	/// Any SKU not listed here falls back to the welcome theme.
	/// </summary>
	SeasonalPackManager.PackType GetTheme(string itemSku){
		if(itemSku == "PremiumPack"){
			return SeasonalPackManager.PackType.PREMIUM;
		}
		else if(itemSku == "WelcomePack"){
			return SeasonalPackManager.PackType.WELCOME;
		}
		else if(itemSku == "IndependencePack"){
			return SeasonalPackManager.PackType.INDEPENDENCE;
		}
		else if(itemSku == "ChristmasPack"){
			return SeasonalPackManager.PackType.CHRISTMAS;
		}
		else{
			return SeasonalPackManager.PackType.WELCOME;
		}
	}

	/// <summary>
	/// Chooses the level-up tier from total in-app spend: up to 5 gives LevelUp1, up to 25 gives
	/// LevelUp2, and more gives LevelUp5. For example, a spend of 10 gives LevelUp2.
	/// </summary>
	public string GetProbableLevelUpSku() {
		string sku = "LevelUp1";
		if (LocalAnalytics.Instance.GetDollarsInAppPurchase() <= 5) {
			sku = "LevelUp1";
		} else if (LocalAnalytics.Instance.GetDollarsInAppPurchase() <= 25) {
			sku = "LevelUp2";
		} else {
			sku = "LevelUp5";
		}
		return sku;
	}

	/// <summary>
	/// Players who spent 20 or more get a coin flip between the two largest gem packs. Those who
	/// spent 6 or more get a flip between large and extra large. Everyone else gets GemMedium.
	/// </summary>
	public string GetProbableGoldSku() {
		if (LocalAnalytics.Instance.GetDollarsInAppPurchase() >= 20) {
			return WelrinorRandom.getRandomBool()? "GemExtraExtraLarge" : "GemExtraLarge";
		} else if (LocalAnalytics.Instance.GetDollarsInAppPurchase() >= 6) {
			return WelrinorRandom.getRandomBool()? "GemLarge" : "GemExtraLarge";
		} else {
			return "GemMedium";
		}
	}

	/// <summary>
	/// Builds a candidate pool and returns one random entry. Packs enter the pool only once both
	/// Bomb and Magic are unlocked. The premium pack replaces the welcome pack after the welcome
	/// pack is bought. Seasonal packs join only during their season and only while unbought.
	/// </summary>
	public string GetProbableProductSku(){
		List<string> items = new List<string>();
		if( UnlockManager.Instance.IsUnlocked( BoostType.Bomb ) && UnlockManager.Instance.IsUnlocked( BoostType.Magic ) ) {
			if( !SeasonalPackManager.Instance.IsPackPurchased( SeasonalPackManager.PackType.WELCOME ) ){
				items.AddN( "WelcomePack", 5 );
			}else{
				items.AddN( "PremiumPack", 5 );
			}

			if( SeasonalPackManager.HasInstance && SeasonalPackManager.Instance.IsChristmas && !SeasonalPackManager.Instance.IsPackPurchased( SeasonalPackManager.PackType.CHRISTMAS ) ) {
				items.AddN( "ChristmasPack", 10 );
			}

			if( SeasonalPackManager.HasInstance && SeasonalPackManager.Instance.IsIndependence && !SeasonalPackManager.Instance.IsPackPurchased( SeasonalPackManager.PackType.INDEPENDENCE ) ) {
				items.AddN( "IndependencePack", 10 );
			}
		}
		// The three largest gem packs are always in the pool, so it is never empty.
		items.Add( "GemExtraExtraLarge" );
		items.Add( "GemExtraLarge" );
		items.Add( "GemLarge" );
		return WelrinorRandom.pickRandom<string>( items );
	}

	/// <summary>
	/// Unknown SKUs log an error and return null, leaving the caller to handle a missing sprite.
	/// </summary>
	public Sprite GetItemIcon( string sku ) {
		switch (sku) {
		case "GemSmall":
			return SpriteLoader.Instance.inAppItems.goldSmall;
		case "GemMedium":
			return SpriteLoader.Instance.inAppItems.goldMedium;
		case "GemLarge":
			return SpriteLoader.Instance.inAppItems.goldLarge;
		case "GemExtraLarge":
			return SpriteLoader.Instance.inAppItems.goldExtraLarge;
		case "GemExtraExtraLarge":
			return SpriteLoader.Instance.inAppItems.goldExtraExtraLarge;
		case "LevelUp1":
		case "LevelUp2":
		case "LevelUp5":
			return SpriteLoader.Instance.itemSprites.levelUp;
		case "WelcomePack":
			return SpriteLoader.Instance.packSprites.welcome;
		case "PremiumPack":
			return SpriteLoader.Instance.packSprites.premium;
		case "IndependencePack":
			return SpriteLoader.Instance.packSprites.independence;
		case "ChristmasPack":
			return SpriteLoader.Instance.packSprites.christmas;
		}
		WelrinorLog.Error( sku + " has no Icon in Buydialog.GetItemIcon" );
		return null;
	}

	/// <summary>
	/// Unknown SKUs log an error and return an empty title.
	/// </summary>
	public string GetItemTitle( string sku ) {
		switch (sku) {
		case "GemSmall":
		case "GemMedium":
		case "GemLarge":
		case "GemExtraExtraLarge":
		case "GemExtraLarge":
			return TextStrings.Get( rowIds.ID_GOLD );
		case "WelcomePack":
			return TextStrings.Get( rowIds.ID_WELCOME_PACK );
		case "PremiumPack":
			return TextStrings.Get( rowIds.ID_PREMIUM_PACK );
		case "IndependencePack":
			return TextStrings.Get( rowIds.ID_INDEPENDENCE_PACK );
		case "ChristmasPack":
			return TextStrings.Get( rowIds.ID_CHRISTMAS_PACK );
		case "LevelUp1":
		case "LevelUp2":
		case "LevelUp5":
			return TextStrings.Get( rowIds.ID_LEVEL_UP );
		}
		WelrinorLog.Error( sku + " has no title in Buydialog.GetItemTitle" );
		return string.Empty;
	}

	public string GetItemDescription( string sku ) {
		switch (sku) {
		case "GemSmall":
		case "GemMedium":
		case "GemLarge":
		case "GemExtraLarge":
		case "GemExtraExtraLarge":
			// Gem descriptions are formatted with the base gem count, not including any bonus.
			int baseCount = BillingManager.Instance.GetBaseGems(sku);
			return TextStrings.GetFmt( rowIds.ID_GET_GOLD, baseCount);
		case "WelcomePack":
			return TextStrings.Get( rowIds.ID_WELCOME_PACK_DESC );
		case "PremiumPack":
			return TextStrings.Get( rowIds.ID_PREMIUM_PACK_DESC );
		case "IndependencePack":
			return TextStrings.Get( rowIds.ID_INDEPENDENCE_PACK_DESC );
		case "ChristmasPack":
			return TextStrings.Get( rowIds.ID_CHRISTMAS_PACK_DESC );
		case "LevelUp1":
		case "LevelUp2":
		case "LevelUp5":
			return TextStrings.Get( rowIds.ID_LEVEL_UP_DESCRIPTION );
		}
		WelrinorLog.Error( sku + " has no description in Buydialog.GetItemDescription" );
		return string.Empty;
	}
	
	/// <summary>
	/// Bonus is the rewarded gold minus the base gem count, for gem SKUs only. For example, a
	/// reward of 120 over a base of 100 gives 20. Every other SKU returns 0, which hides the bonus
	/// in BuyItem.
	/// </summary>
	public int GetBonusCoin( string sku ) {
		int bonusCoin = 0;
		BillingManager.Currency rewardCurrency = BillingManager.Instance.GetRewardNumber( sku );
		switch (sku) {
		case "GemSmall":
		case "GemMedium":
		case "GemLarge":
		case "GemExtraLarge":
		case "GemExtraExtraLarge":
			int baseCount = BillingManager.Instance.GetBaseGems(sku);
			bonusCoin = rewardCurrency.Gold - baseCount;
			break;
		}

		return bonusCoin;
	}
}
