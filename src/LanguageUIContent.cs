/*
 * Builds and animates the language selection panel: the first Show or Close creates one button per
 * language code in the localization header row, then the attached PlaneTweener shows or closes the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Google2u;

public class LanguageUIContent : MonoBehaviour {
	public LanguageButton buttonPrefab;
	public Transform parent;

	PlaneTweener tweener;
	bool isInited = false;
    const string IGNORE_LANGUAGE_CODE = "Null";

    /// <summary>
    /// Runs once per instance, guarded by isInited. Empty codes and the "Null" placeholder,
    /// compared case-insensitively, get no button. Each button gets Close as its callback, so
    /// choosing a language also closes the panel; the template button is hidden once the clones
    /// exist.
    /// </summary>
    public void Intiialize()
	{
		if (isInited)
		{
			return;
		}
		tweener = GetComponent<PlaneTweener>();
		var row = Localization.Instance.GetRow(Localization.rowIds.HEADER_CODE);
		
		for (int i = 0; i < row.Length; ++i)
		{
			var languageCode = row.GetStringDataByIndex(i);
            if (String.IsNullOrEmpty (languageCode) || String.Equals (languageCode, IGNORE_LANGUAGE_CODE, StringComparison.OrdinalIgnoreCase))
            {
				continue;
			}
			var button = Instantiate(buttonPrefab);
            button.Set(TextStrings.GetLanguageDisplayValue(languageCode).FixRTL(languageCode), languageCode, Close);
            button.transform.SetParent(parent, false);
            button.gameObject.SetActive(true);
        }
        buttonPrefab.gameObject.SetActive(false);
        isInited = true;
    }

	public void Show()
	{
		Intiialize();
		tweener.Show();
    }

	public void Close()
	{
		Intiialize();
        // After the close tween ends, the tweener's object is deactivated.
        tweener.Close(()=> {
            tweener.gameObject.SetActive(false);
        });
	}
}
