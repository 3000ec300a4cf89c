/*
 * Switches a text component between the language's Unicode fonts and its original fonts, depending
 * on whether the caller asks for Unicode or plain text. Awake records whether the assigned font
 * already is the Unicode one, and swaps only happen in play mode.
 */
using Welrinor;
using UnityEngine;

public class UnicodeManualText : WelrinorText {
    private bool isUnicode;

    private void Awake() {
        base.Awake();
        isUnicode = false;
        if ((GetFont() != null) && TextStrings.HasInstance) {
            this.isUnicode = GetFont() == TextStrings.Instance.unicodeFont;
        } else if (GetFontPro() != null) {
            this.isUnicode = GetFontPro() == TextStrings.Instance.unicodeFontPro;
        }
    }

    public void SetUnicode(string val) {
        if (TextStrings.Instance.IsUnicode && Application.isPlaying && !this.isUnicode) {
            this.SetFont(TextStrings.Instance.unicodeFont, TextStrings.Instance.unicodeFontPro);
            this.isUnicode = true;
        }
        this.Set(val);
    }

    public void SetPlain(string val) {
        if (Application.isPlaying && this.isUnicode) {
            this.SetFont(origFont, origFontPro);
            this.isUnicode = false;
        }
        this.Set(val);
    }
}
