using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Sets the text of the Text or TextMesh Pro component on its object, and keeps the fonts it started
/// with so a unicode font can be swapped in and out.
/// </summary>
public class WelrinorText : MonoBehaviour
{
    /// <summary>
    /// Lays a TextMesh Pro text out right to left, for a right-to-left language.
    /// </summary>
    public bool allowRTL;
    protected Font origFont;
    protected TMP_FontAsset origFontPro;
    private Text uiText;
    private TMP_Text proText;
    private bool found;

    protected void Awake()
    {
        Find();
    }

    private void Find()
    {
        if (!found)
        {
            found = true;
            uiText = GetComponent<Text>();
            proText = GetComponent<TMP_Text>();
            origFont = GetFont();
            origFontPro = GetFontPro();
        }
    }

    public void Set(string value)
    {
        Find();
        if (uiText != null)
        {
            uiText.text = value;
        }
        if (proText != null)
        {
            proText.isRightToLeftText = allowRTL;
            proText.text = value;
        }
    }

    public string Get()
    {
        Find();
        return uiText != null ? uiText.text : proText != null ? proText.text : string.Empty;
    }

    public Font GetFont()
    {
        return uiText != null ? uiText.font : null;
    }

    public TMP_FontAsset GetFontPro()
    {
        return proText != null ? proText.font : null;
    }

    public void SetFont(Font font, TMP_FontAsset fontPro)
    {
        Find();
        if (uiText != null && font != null)
        {
            uiText.font = font;
        }
        if (proText != null && fontPro != null)
        {
            proText.font = fontPro;
        }
    }
}
