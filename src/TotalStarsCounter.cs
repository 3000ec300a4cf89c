using UnityEngine;

/// <summary>
/// Counts the stars won over the levels played, and shows the count on its text.
/// </summary>
public class TotalStarsCounter : MonoBehaviour
{
    public int totalStars;
    public int totalLevels;

    private void OnEnable()
    {
        totalStars = LevelPlayerPrefs.GetTotalStars();
        totalLevels = LevelPlayerPrefs.GetMaxUnlockedLevel() - 1;
        WelrinorText text = GetComponent<WelrinorText>();
        if (text != null)
        {
            text.Set(totalStars.ToString());
        }
    }
}
