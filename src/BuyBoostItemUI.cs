/*
 * Shows one pack of boosts in the purchase panel and reports its quantity and discounted price to
 * BoostDialogUI when clicked.
 */
using Welrinor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuyBoostItemUI : WelrinorButtonInteractable
{
	public Image icon;

	public TextMeshProUGUI counterText;

	public TextMeshProUGUI costText;

	public int count;

	private int myPrice;

	public void Set(Sprite icon, int perItemCost)
	{
		this.icon.sprite = icon;
		counterText.text = "x" + count;
		myPrice = GetCost(perItemCost, count);
		costText.text = myPrice.ToString();
	}

	protected override void OnClick()
	{
		base.OnClick();
		BoostDialogUI.Instance.BuyBoostPressed(count, myPrice);
	}

	/// <summary>
	/// Packs of 5 or more get 5% off and packs of 10 or more get 10%. A discounted price is then
	/// rounded down to a multiple of 5: 5 at 35 each is 166.25, truncated to 166, then 165.
	/// </summary>
	private int GetCost(int perItemCost, int count)
	{
		float discountPercent = 0f;
		if (count >= 5)
		{
			discountPercent += 5f;
		}
		if (count >= 10)
		{
			discountPercent += 5f;
		}
		float discountedCost = (float)count * perItemCost * (1f - discountPercent / 100f);
		int cost = (int)discountedCost;
		if (discountPercent > 0f)
		{
			cost -= cost % 5;
		}
		return cost;
	}
}
