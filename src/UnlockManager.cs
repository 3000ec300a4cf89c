using System.Collections.Generic;
using Welrinor;

/// <summary>
/// What the player's progress has unlocked: the levels reached, the boosts that open at their levels, the
/// map regions and the dragon levels.
/// </summary>
public class UnlockManager : WelrinorSingleton<UnlockManager>
{
    public const int LEVELS_PER_REGION = 20;
    private const int DRAGON_LEVEL_GAP = 25;

    /// <summary>
    /// The level at which each boost opens.
    /// </summary>
    private static readonly Dictionary<BoostType, int> boostUnlockLevel = new Dictionary<BoostType, int>
    {
        { BoostType.Star, 1 }, { BoostType.Bomb, 4 }, { BoostType.Magic, 7 }, { BoostType.PlusBalls, 10 },
        { BoostType.Arrow, 12 }, { BoostType.PeekUp, 18 }, { BoostType.Fireball, 25 }, { BoostType.Snake, 32 },
        { BoostType.ThreeBubbles, 40 }, { BoostType.DoubleScore, 50 }
    };

    private List<int> dragonLevels;

    public int MaxLevelUnlocked
    {
        get { return LevelPlayerPrefs.GetMaxUnlockedLevel(); }
    }

    public bool IsUnlocked(BoostType boost)
    {
        int level;
        return boostUnlockLevel.TryGetValue(boost, out level) && MaxLevelUnlocked >= level;
    }

    /// <summary>
    /// The map region of a level; each region holds LEVELS_PER_REGION levels.
    /// </summary>
    public int GetMyRegion(int level)
    {
        return (level - 1) / LEVELS_PER_REGION;
    }

    /// <summary>
    /// Every 25th level is fought against a dragon.
    /// </summary>
    public List<int> DragonLevels
    {
        get
        {
            if (dragonLevels == null)
            {
                dragonLevels = new List<int>();
                for (int level = DRAGON_LEVEL_GAP; level <= 5000; level += DRAGON_LEVEL_GAP)
                {
                    dragonLevels.Add(level);
                }
            }
            return dragonLevels;
        }
    }
}
