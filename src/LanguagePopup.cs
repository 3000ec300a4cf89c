/*
 * Creates the language list lazily: the first Show loads the "LanguageUIContent" prefab from
 * Resources, parents it here keeping its local layout, and caches its component, which later calls
 * reuse. Close does nothing if Show never ran.
 */
using UnityEngine;
using Welrinor;

public class LanguagePopup : WelrinorSingletonSafe<LanguagePopup> {

	LanguageUIContent content;

	const string resourceName = "LanguageUIContent";

	public void Show()
	{
		if (content == null)
		{
			WelrinorLog.Info("Initiating Language UI");
			GameObject spawned = Instantiate(Resources.Load(resourceName)) as GameObject;
			spawned.name = resourceName;
			spawned.transform.SetParent(transform, false);
			content = spawned.GetComponent<LanguageUIContent>();
		}
		content.Show();
	}

    public void Close()
    {
        if (content != null)
        {
            content.Close();
        }
    }
}
