using UnityEngine;
using Welrinor;

public class PopupTypeButton : WelrinorButtonInteractable {
	public PopupCanvas.PopupType myType;

	protected override void OnClick() {
		base.OnClick ();
		// Does nothing when no PopupCanvas exists; the empty string is passed as the popup text.
		if (WelrinorSingletonSafe<PopupCanvas>.HasInstance) {
			WelrinorSingletonSafe<PopupCanvas>.Instance.Show (myType, string.Empty);
		}
	}
}
