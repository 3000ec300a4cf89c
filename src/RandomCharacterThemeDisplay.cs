using System.Collections.Generic;
using UnityEngine;
using Welrinor;

/// <summary>
/// Shows the "random character" choice: one of the unlocked characters' previews, picked at random.
/// </summary>
public class RandomCharacterThemeDisplay : MonoBehaviour
{
    public void Refresh(CharacterThemeDisplayItem[] characters)
    {
        gameObject.SetActive(true);
        var unlocked = new List<CharacterThemeDisplayItem>();
        foreach (CharacterThemeDisplayItem item in characters)
        {
            if (item != null && UnlockManager.Instance.IsUnlocked(item.me))
            {
                unlocked.Add(item);
            }
        }
        if (unlocked.Count > 0)
        {
            WelrinorRandom.pickRandom(unlocked).gameObject.SetActive(true);
        }
    }
}
