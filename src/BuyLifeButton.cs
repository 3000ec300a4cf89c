/*
 * Opens the life shop popup when clicked, if a PopupCanvas exists.
 */
using Welrinor;
using UnityEngine.UI;

public class BuyLifeButton : WelrinorButtonInteractable
{
	protected override void OnClick()
	{
		base.OnClick();
		if (PopupCanvas.HasInstance)
		{
			PopupCanvas.Instance.Show(PopupCanvas.PopupType.LIFE_SHOP);
		}
	}
}
