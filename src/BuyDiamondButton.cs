/*
 * Opens the diamond shop popup when clicked, if a PopupCanvas instance exists.
 */
using Welrinor;
using System;
using UnityEngine.UI;

[Obsolete("to deprecate")]
public class BuyDiamondButton : WelrinorButtonInteractable
{
	protected override void OnClick()
	{
		base.OnClick();
		if (PopupCanvas.HasInstance)
		{
			PopupCanvas.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP);
		}
	}
}
