/*
 * Static store for level progress in ObscuredPrefs: the best score per level, the highest unlocked
 * level and a cached total star count. Stars come from the per-level thresholds in
 * GlobalData.LevelConfigDataMap. Score changes set a pending flag, and GetTotalStars recomputes
 * the total over every level only while that flag is set.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class LevelPlayerPrefs : MonoBehaviour
{
    const string KEY_SCORE = "Score";

    const string KEY_MAX_UNLOCKED = "MaxUnlockedLevel";

    const string KEY_TOTAL_STARS = "TotalStars";

    /// <summary>
    /// Level 12 gives the key "ScoreLevel-12".
    /// </summary>
    static string GetScoreKey(int level)
    {
        return KEY_SCORE + "Level-" + level;
    }

    public static int GetStar(int level)
    {
        return GetStar(level, GetScore(level));
    }

    /// <summary>
    /// Checks the thresholds from highest down. With thresholds 1000, 2000 and 3000, a score of
    /// 2500 gives 2. A level with no config, or a score below the first threshold, gives 0.
    /// </summary>
    public static int GetStar(int level, int score)
    {
        if (GlobalData.LevelConfigDataMap.ContainsKey(level))
        {
            GlobalData.LevelConfigData levelConfig = GlobalData.LevelConfigDataMap[level];
            if (levelConfig != null)
            {
                if (score >= levelConfig.StarThreeScore)
                {
                    return 3;
                }
                else if (score >= levelConfig.StarTwoScore)
                {
                    return 2;
                }
                else if (score >= levelConfig.StarOneScore)
                {
                    return 1;
                }
            }
        }
        return 0;
    }

    public static int GetScoreForStar(int level, int star)
    {
        if (GlobalData.LevelConfigDataMap.ContainsKey(level))
        {
            GlobalData.LevelConfigData levelConfig = GlobalData.LevelConfigDataMap[level];
            if (levelConfig != null)
            {
                // Out-of-range stars are clamped, so 0 returns the one-star score and 5 the
                // three-star score; a level with no config gives 0.
                star = Mathf.Clamp(star, 1, 3);
                if (star == 1)
                {
                    return levelConfig.StarOneScore;
                }
                else if (star == 2)
                {
                    return levelConfig.StarTwoScore;
                }
                else if (star == 3)
                {
                    return levelConfig.StarThreeScore;
                }
            }
        }
        return 0;
    }

    public static int GetScore(int level)
    {
        return ObscuredPrefs.GetInt(GetScoreKey(level), 0);
    }

    /// <summary>
    /// Keeps only the best score; an equal score is written again, and the total star cache is
    /// marked stale whenever a write happens.
    /// </summary>
    public static void SetScore(int level, int score)
    {
        if (score >= GetScore(level))
        {
            ObscuredPrefs.SetInt(GetScoreKey(level), score);
            totalStarsUpdatePending = true;
        }
    }

    public static void DeleteScore(int level)
    {
        ObscuredPrefs.DeleteKey(GetScoreKey(level));
        totalStarsUpdatePending = true;
    }

    /// <summary>
    /// With nothing stored, the highest unlocked level is 1, so level 1 and any lower number always
    /// count as unlocked.
    /// </summary>
    public static bool GetUnlock(int level)
    {
        return (level <= GetMaxUnlockedLevel());
    }

    /// <summary>
    /// Only raises the stored level, and returns true when it did.
    /// </summary>
    public static bool SetUnlock(int level)
    {
        if (level > GetMaxUnlockedLevel())
        {
            SetMaxUnlockedLevel(level);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Locks this level and every later one: with 10 unlocked, DeleteUnlock(4) leaves 3. Level 1
    /// can never be locked this way.
    /// </summary>
    public static void DeleteUnlock(int level)
    {
        if (level <= GetMaxUnlockedLevel() && level >= 2)
        {
            SetMaxUnlockedLevel(level - 1);
        }
    }

    public static int GetMaxUnlockedLevel()
    {
        return ObscuredPrefs.GetInt(KEY_MAX_UNLOCKED, 1);
    }

    /// <summary>
    /// Writes without comparing, so it can also lower the value, and flushes PlayerPrefs.
    /// </summary>
    public static void SetMaxUnlockedLevel(int level)
    {
        ObscuredPrefs.SetInt(KEY_MAX_UNLOCKED, level);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Starts true, so the first GetTotalStars computes the total.
    /// </summary>
    static bool totalStarsUpdatePending = true;

    public static int GetTotalStars()
    {
        UpdateTotalStars();
        return ObscuredPrefs.GetInt(KEY_TOTAL_STARS, 0);
    }

    public static void SetTotalStars(int stars)
    {
        ObscuredPrefs.SetInt(KEY_TOTAL_STARS, stars);
    }

    /// <summary>
    /// Sums GetStar for levels 1 to BranchPairSetup.MAXLEVEL, each reading its stored score, then
    /// clears the flag; a value set through SetTotalStars stands until the next score change.
    /// </summary>
    private static void UpdateTotalStars()
    {
        if (totalStarsUpdatePending)
        {
            int totalStars = 0;
            for (int i = 1; i <= BranchPairSetup.MAXLEVEL; ++i)
            {
                totalStars += GetStar(i);
            }
            SetTotalStars(totalStars);
        }

        totalStarsUpdatePending = false;
    }
}
