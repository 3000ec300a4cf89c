/*
 * Keeps this object active only while the language is not English. Subscribing in Awake lets a
 * language change reactivate it while hidden.
 */
using UnityEngine;

public class NonEnglishOnly : MonoBehaviour
{
    void Awake()
    {
        TextStrings.LanguageChanged += Refresh;
    }

    void OnDestroy()
    {
        TextStrings.LanguageChanged -= Refresh;
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        if (TextStrings.HasInstance && this != null)
        {
            gameObject.SetActive(!TextStrings.Instance.IsEnglish());
        }
    }
}
