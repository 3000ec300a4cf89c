/*
 * Test button that asks BuyDialog to buy the shown item ID, then picks another at random; Update
 * keeps the label in sync.
 */
using Welrinor;
using UnityEngine.UI;

public class BuyDialogTest : WelrinorButtonInteractable
{
	public Text mytext;

	public string itemId = "GemLarge";

	protected override void OnClick()
	{
		base.OnClick();
		BuyDialog.Instance.BuyItem(itemId);
		itemId = WelrinorRandom.pickRandom("GemSmall", "WelcomePack", "PremiumPack", "LevelUp1", "GemLarge");
	}

	private void Update()
	{
		mytext.text = itemId;
	}
}
