/*
 * Keeps its GameObject active only while the language is English. It subscribes in Awake rather
 * than OnEnable, so a hidden object can still reactivate itself on a language change.
 */
using UnityEngine;

public class EnglishOnly : MonoBehaviour {


    void Awake() {
        TextStrings.LanguageChanged += Refresh;
    }

    void OnDestroy() {
        TextStrings.LanguageChanged -= Refresh;
    }

    void OnEnable() {
        Refresh();
    }

    public void Refresh() {
        if(TextStrings.HasInstance && this != null) {
            this.gameObject.SetActive(TextStrings.Instance.IsEnglish());
        }
    }
}
