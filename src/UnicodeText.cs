/*
 * Subscribes Refresh to language changes from Awake until destruction and calls it once at start;
 * subclasses supply Refresh.
 */
using Welrinor;

public class UnicodeText : WelrinorText {
    private void Awake() {
        base.Awake();
        TextStrings.LanguageChanged += this.Refresh;
        this.Refresh();
    }

    protected void OnDestroy() {
        TextStrings.LanguageChanged -= this.Refresh;
    }

    public virtual void Refresh() {
    }
}
