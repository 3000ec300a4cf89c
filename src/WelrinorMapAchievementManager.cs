/*
 * Loads map reward-box definitions from a text resource and answers lookups by level. Initialize
 * must run before any lookup, because the list stays null until it does. Every line after the
 * header is split into seven values, and malformed lines are logged and skipped.
 */
using Welrinor;
using System.Collections.Generic;
using UnityEngine;

public class WelrinorMapAchievementManager : WelrinorSingleton<WelrinorMapAchievementManager>
{
    private const string FILE_NAME = "MapData/config_achievement_boxes";

    private List<WelrinorMapAchievement> achievements;

    public void Initialize()
    {
        ReadAchievementsFromFile();
    }

    private void ReadAchievementsFromFile()
    {
        TextAsset txt = (TextAsset)Resources.Load(FILE_NAME, typeof(TextAsset));
        // Splitting on both CR and LF with empty entries removed handles either line-ending style
        // and drops blank lines. The logged count includes the header line.
        string[] lines = txt.ToString().Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        WelrinorLog.Info("Game has " + lines.Length + " map achievements ");
        achievements = new List<WelrinorMapAchievement>();
        // 0 = headers
        for (int i = 1; i < lines.Length; i++)
        {
            WelrinorMapAchievement ach = ParseLine(lines[i]);
            if (ach != null)
            {
                achievements.Add(ach);
            }
        }
    }

    private WelrinorMapAchievement ParseLine(string line)
    {
        // Level,LockedAnim,UnlockedAnim,OpenningAnim,30,50,100
        string[] words = line.Split(new char[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length != 7)
        {
            WelrinorLog.Error("Achievement must have 8 values in order: " + line);
            return null;
        }

        return new WelrinorMapAchievement
        {
            Level = int.Parse(words[0]),
            LockedAnim = words[1],
            UnlockedAnim = words[2],
            OpeningAnim = words[3],
            RewardGems = new int[] { int.Parse(words[4]), int.Parse(words[5]), int.Parse(words[6]) }
        };
    }

    public bool IsAchievementLevel(int level)
    {
        // 1 <= level <= 5000
        if (0 < level && level <= BranchPairSetup.MAXLEVEL)
        {
            foreach (WelrinorMapAchievement achievement in achievements)
            {
                if (achievement.Level == level)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public WelrinorMapAchievement GetAchievement(int level)
    {
        // When two lines share a level, the first match wins. Null is returned when nothing
        // matches.
        foreach (WelrinorMapAchievement achievement in achievements)
        {
            if (achievement.Level == level)
            {
                return achievement;
            }
        }
        return null;
    }
}

[System.Serializable]
public class WelrinorMapAchievement
{
    public int Level;
    public string LockedAnim;
    public string UnlockedAnim;
    public string OpeningAnim;
    public int[] RewardGems;
}
