/*
 * Drives one shop button for a store product. It shows the product's icon, price and gold count,
 * and starts a purchase when clicked. Refresh runs on enable, when the product id changes, and
 * when the billing service connects; it shows a placeholder price until the store has a localized
 * one. Two seconds after each refresh, ShowIAPSale animates the count from the original gold
 * amount up to the sale amount if a store-wide sale is active.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;
using DG.Tweening;

[RequireComponent(typeof(Button))]
public class InAppItem : WelrinorButtonInteractable
{
	public string productId;
	public TextMeshProUGUI price;
	public TextMeshProUGUI count;
	public TextMeshProUGUI preSaleCount;
	public Image icon;
	public SaleItem hangerDiscount;

	void Awake(){
		base.Awake();
		time = 7;
	}

	public void SetBillingId(string id) {
		productId = id;
		Refresh();
	}

	void OnEnable() {
		base.OnEnable();
		UM_InAppPurchaseManager.Client.OnServiceConnected -= BillingInited;
		// Removing the handler before adding it prevents a second subscription if the component is
		// enabled again.
		UM_InAppPurchaseManager.Client.OnServiceConnected += BillingInited;
		Refresh();
	}

	void OnDisable() {
		base.OnDisable();
		UM_InAppPurchaseManager.Client.OnServiceConnected -= BillingInited;
	}

	void BillingInited( UM_BillingConnectionResult res ) {
		Refresh();
	}

	/// <summary>
	/// The purchase source is the shop's current source when it has one, and the plain shop
	/// constant otherwise.
	/// </summary>
	protected override void OnClick() {
		base.OnClick();
		WelrinorLog.Info( "Buying item: " + productId );
		if ( BuyDialog.Instance.ShowEnableBilling( false ) ) {
			return;
		}
		string shopSource = Constants.Analytics.PurchaseSource.SHOP;
		if( !string.IsNullOrEmpty( ShopUI.Instance.ShopSource ) ){
			shopSource = ShopUI.Instance.ShopSource;
		}
		BillingManager.Instance.Purchase( productId, shopSource );
	}

	void Refresh() {
		// The pre-sale label starts hidden and reappears only through ShowIAPSale.
		preSaleCount.transform.parent.gameObject.SetActive(false);

		// The generic "Buy" text stays on the button until the store reports a non-empty localized
		// price.
		price.text = TextStrings.Get( rowIds.ID_BUY );
		icon.sprite = BuyDialog.Instance.GetItemIcon( productId );

		if (UM_InAppPurchaseManager.Client.IsConnected) {
			UM_InAppProduct realProduct = UM_InAppPurchaseManager.GetProductById( productId );
			if ( realProduct != null && !string.IsNullOrEmpty( realProduct.LocalizedPrice ) ) {
				price.text = realProduct.LocalizedPrice.FixRTL();
			}
		}

		if( BillingManager.HasInstance && count != null ) {
			// Shows the gold count without any sale, so the later animation can count upward from
			// it.
			count.text = BillingManager.Instance.GetOrigRewardNumber( productId ).Gold.ToString();

			if( hangerDiscount != null ) {
				hangerDiscount.SetSale( BillingManager.Instance.GetDiscountPercentage( productId ) );
			}
		}

		// Runs on real time rather than game time, so it still fires while game time is stopped.
		LeanTween.delayedCall(gameObject, 2, () => {
			ShowIAPSale();
		}).setUseEstimatedTime(true);
	}

	public void ShowIAPSale(){
		if( SaleManager.Instance.GetIAPSale() > 0 ){

			int sales   = BillingManager.Instance.GetRewardNumber( productId ).Gold;
			int initial = BillingManager.Instance.GetOrigRewardNumber( productId ).Gold;

			preSaleCount.text = initial.ToString();
			preSaleCount.transform.parent.gameObject.SetActive(true);

			// The animation lasts one second per 100 extra gold, clamped between 1.5 and 4
			// seconds. For example, 200 extra gold takes 2 seconds, 50 takes 1.5, and 600 takes 4.
			float time = Mathf.Min( 4 , Mathf.Max( 1.5f, (sales - initial)/100f ) );

			LeanTween.value(gameObject, (float val) => {
				count.text = ((int)val).ToString();
			}, initial, sales, time ).setUseEstimatedTime(true);
		}
	}
}
