/*
 * Applies a pack theme to one UI element, with each kind of change switched on by its own flag:
 * visibility, anchored position, text colour and font, and which components are enabled. Themes
 * other than WELCOME, PREMIUM and CHRISTMAS leave colour and font untouched.
 */
using TMPro;
using UnityEngine;

public class PackThemeUIController : MonoBehaviour {
    [SerializeField]
    private bool position;
    [SerializeField]
    private bool setActive;
    [SerializeField]
    private bool setOutlineColor;
    /// <summary>
    /// uiTheme is the theme this element belongs to; it drives setActive and the editor preview,
    /// while SetTheme's argument drives everything else.
    /// </summary>
    [SerializeField]
    private SeasonalPackManager.PackType uiTheme;
    [SerializeField]
    private Vector2 pos_welcome;
    [SerializeField]
    private Vector2 pos_premimum;

    [Header("Better Approach --- Robin")]
    [Space(10)]
    [SerializeField]
    private bool changeColor;
    [SerializeField]
    private Color tmpColorWelcome;
    [SerializeField]
    private Color tmpColorPremium;
    [SerializeField]
    private Color tmpColorChristmas;

    [Space(10)]
    [SerializeField]
    private bool changeFont;
    [SerializeField]
    private TMP_FontAsset tmpFontWelcome;
    [SerializeField]
    private TMP_FontAsset tmpFontPremium;
    [SerializeField]
    private TMP_FontAsset tmpFontChristmas;

    [Space(10)]
    [SerializeField]
    private bool enableComponent;
    [SerializeField]
    private MonoBehaviour[] onlyWithWelcome;
    [SerializeField]
    private MonoBehaviour[] onlyWithPremium;
    [SerializeField]
    private MonoBehaviour[] onlyWithChristmas;

    [Space(20)]
    [SerializeField]
    private bool applyInEditor;

    private void OnDrawGizmosSelected()
    {
        // applyInEditor acts as a one-shot inspector switch: while the object is selected in the
        // Scene view, it clears itself and applies uiTheme.
        if (applyInEditor && uiTheme != SeasonalPackManager.PackType.NONE)
        {
            applyInEditor = false;
            SetTheme(uiTheme);
        }
    }

    public void SetTheme(SeasonalPackManager.PackType theme)
    {
        if (setActive)
        {
            // The object stays active only for its own theme; the rest of the method still runs on
            // an inactive object.
            gameObject.SetActive(uiTheme == theme);
        }

        if (position)
        {
            // WELCOME and CHRISTMAS share pos_welcome; every other theme, NONE included, gets
            // pos_premimum.
            GetComponent<RectTransform>().anchoredPosition = ((theme == SeasonalPackManager.PackType.WELCOME || theme == SeasonalPackManager.PackType.CHRISTMAS) ? pos_welcome : pos_premimum);
        }

        // Colour and font apply only when a TextMeshProUGUI sits on this same object.
        TextMeshProUGUI txt = GetComponent<TextMeshProUGUI>();
        switch (theme)
        {
            case SeasonalPackManager.PackType.WELCOME:
                {
                    if (txt != null)
                    {
                        if (changeColor)
                        {
                            txt.color = tmpColorWelcome;
                        }

                        if (changeFont)
                        {
                            txt.font = tmpFontWelcome;
                        }
                    }
                }
                break;
            case SeasonalPackManager.PackType.PREMIUM:
                {
                    if (txt != null)
                    {
                        if (changeColor)
                        {
                            txt.color = tmpColorPremium;
                        }

                        if (changeFont)
                        {
                            txt.font = tmpFontPremium;
                        }
                    }
                }
                break;
            case SeasonalPackManager.PackType.CHRISTMAS:
                {
                    if (txt != null)
                    {
                        if (changeColor)
                        {
                            txt.color = tmpColorChristmas;
                        }

                        if (changeFont)
                        {
                            txt.font = tmpFontChristmas;
                        }
                    }
                }
                break;
        }

        // Each list is enabled only under its own theme, so NONE or any unlisted theme disables
        // all three lists.
        if (enableComponent)
        {
            for (int index = 0; index < onlyWithWelcome.Length; index++)
            {
                onlyWithWelcome[index].enabled = theme == SeasonalPackManager.PackType.WELCOME;
            }
            for (int index = 0; index < onlyWithPremium.Length; index++)
            {
                onlyWithPremium[index].enabled = theme == SeasonalPackManager.PackType.PREMIUM;
            }
            for (int index = 0; index < onlyWithChristmas.Length; index++)
            {
                onlyWithChristmas[index].enabled = theme == SeasonalPackManager.PackType.CHRISTMAS;
            }
        }
    }	
}
