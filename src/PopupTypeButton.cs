using UnityEngine;
using Welrinor;

public class PopupTypeButton : WelrinorButtonInteractable {
	public PopupCanvas.PopupType myType;

	protected override void OnClick() {
		base.OnClick ();
		// Does nothing when no PopupCanvas exists; the empty string is passed as the source.
		if (PopupCanvas.HasInstance) {
			PopupCanvas.Instance.Show (myType, string.Empty);
		}
	}
}
