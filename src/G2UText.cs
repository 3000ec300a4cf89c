/*
 * On each Refresh, which the base runs on Awake and on language changes, sets the text to the
 * row's localized string between prepend and append, both passed through FixRTL, unless
 * autoSetText is off.
 */
using Google2u;
using Welrinor;
using UnityEngine;

[ExecuteInEditMode]
public class G2UText : UnicodeText {
    public string rowId;
    public bool autoSetText = true;
    public string prepend = string.Empty;
    public string append = string.Empty;

    public void Set(string value) {
        base.Set(value);
    }

    public override void Refresh() {
        base.Refresh();
        if (this.autoSetText) {
            this.Set(this.prepend.FixRTL() + TextStrings.Get(this.rowId) + this.append.FixRTL());
        }
    }
}
