/*
 * Keeps an Image showing the icon for BubbleThemeManager's current character theme. It refreshes
 * on enable and on each ThemeChanged while enabled. For the Random theme it shows a random
 * unlocked character, so the icon can differ between refreshes.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CharacterThemeIcon : MonoBehaviour
{
    Image iconImg;

    void Awake()
    {
        iconImg = GetComponent<Image>();
    }

    void OnEnable()
    {
        UpdateCharacterIcon();
        BubbleThemeManager.ThemeChanged -= UpdateCharacterIcon;
        BubbleThemeManager.ThemeChanged += UpdateCharacterIcon;
    }

    void OnDisable()
    {
        BubbleThemeManager.ThemeChanged -= UpdateCharacterIcon;
    }

    void UpdateCharacterIcon()
    {
        CharacterTheme theme = BubbleThemeManager.Instance.charTheme;
        if (theme == CharacterTheme.Random)
        {
            iconImg.sprite = SpriteLoader.Instance.GetCharacterIcon(UnlockManager.Instance.GetRandomUnlockedCharacter());
        }
        else
        {
            iconImg.sprite = SpriteLoader.Instance.GetCharacterIcon(theme);
        }
    }
}
