/*
 * One entry in the language list. Set stores the code and close callback and shows the label, with
 * right-to-left display for RTL codes; a click reloads TextStrings in that language and then runs
 * the callback, if any.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class LanguageButton : WelrinorButtonInteractable {
	public WelrinorText displayText;

	string languageCode;
	System.Action onClose;

	public void Set(string displayText, string languageCode, System.Action onClose = null)
	{
		this.displayText.allowRTL = TextStrings.IsRTLLanguageCode(languageCode);
		this.displayText.Set(displayText);
		this.languageCode = languageCode;
		this.onClose = onClose;
	}

	protected override void OnClick ()
	{
		base.OnClick ();
		TextStrings.Instance.Initialize(languageCode);
		if (onClose != null)
		{
			onClose();
		}
	}
}
