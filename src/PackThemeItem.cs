/*
 * Styles this object's Image for a seasonal pack type. When isColor is set it tints the image with
 * the matching colour; otherwise it swaps in the matching sprite. For pack types without a case,
 * the lookups return white or null.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackThemeItem : MonoBehaviour
{
    public Sprite welcome;
    public Sprite premium;
    public Sprite christmas;
    public Sprite independence;

    public bool isColor;
    public Color welcomeCol = Color.white;
    public Color premiumCol = Color.white;
    public Color christmasCol = Color.white;
    public Color independenceCol = Color.white;

    public void SetTheme(SeasonalPackManager.PackType theme)
    {
        if (isColor)
        {
            GetComponent<Image>().color = GetColor(theme);
        }
        else
        {
            // Colour is reset to white so the sprite is drawn untinted. overrideSprite leaves the
            // assigned sprite in place, and a null result makes the Image fall back to that
            // sprite.
            GetComponent<Image>().color = Color.white;
            GetComponent<Image>().overrideSprite = GetSprite(theme);
        }
    }

    Sprite GetSprite(SeasonalPackManager.PackType theme)
    {
        switch (theme)
        {
            case SeasonalPackManager.PackType.WELCOME:
                return welcome;
            case SeasonalPackManager.PackType.PREMIUM:
                return premium;
            case SeasonalPackManager.PackType.CHRISTMAS:
                return christmas;
            case SeasonalPackManager.PackType.INDEPENDENCE:
                return independence;
            default:
                return null;
        }
    }

    /// <summary>
    /// Pack types without a case give white, which leaves the image untinted.
    /// </summary>
    Color GetColor(SeasonalPackManager.PackType theme)
    {
        switch (theme)
        {
            case SeasonalPackManager.PackType.WELCOME:
                return welcomeCol;
            case SeasonalPackManager.PackType.PREMIUM:
                return premiumCol;
            case SeasonalPackManager.PackType.CHRISTMAS:
                return christmasCol;
            case SeasonalPackManager.PackType.INDEPENDENCE:
                return independenceCol;
            default:
                return Color.white;
        }
    }
}
