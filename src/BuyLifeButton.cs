using Welrinor;
using UnityEngine.UI;

public class BuyLifeButton : WelrinorButtonInteractable
{
	protected override void OnClick()
	{
		base.OnClick();
		// Silent when no popup canvas is present.
		if (WelrinorSingletonSafe<PopupCanvas>.HasInstance)
		{
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show(PopupCanvas.PopupType.LIFE_SHOP);
		}
	}
}
