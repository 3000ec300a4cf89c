/*
 * Text showing the current language value, refreshed at Start and on each LanguageChanged until
 * the object is destroyed.
 */
using Welrinor;

public class CurrentLanguage : WelrinorText
{
    void Start()
    {
        TextStrings.LanguageChanged += Refresh;
        Refresh();
    }

    void OnDestroy()
    {
        TextStrings.LanguageChanged -= Refresh;
    }

    void Refresh()
    {
        Set(TextStrings.Instance.LanguageValue);
    }
}
