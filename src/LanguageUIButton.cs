/*
 * A click, after the base handling, opens the shared language popup.
 */
using UnityEngine;
using Welrinor;

public class LanguageUIButton : WelrinorButtonInteractable {
	
	protected override void OnClick ()
	{
		base.OnClick ();
		LanguagePopup.Instance.Show();
    }
}
