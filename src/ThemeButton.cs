/*
 * On click, after base handling, sends a map theme button event to Google and Firebase analytics
 * and opens ThemeUI.
 */
using UnityEngine;

public class ThemeButton : CancelAutoPlayButton {

	protected override void OnClick () {
		base.OnClick ();
		Welrinor.WelrinorGoogleAnalytics.Instance.SendEventHit("Button", "MapButtonClicked", "MapTheme");
		WelrinorFirebaseAnalytics.SendButtonHit("Theme", "MapButton");
		ThemeUI.Instance.Show ();
	}
}
