using System.Collections.Generic;
using Welrinor;

/// <summary>
/// What the player's progress has unlocked: the levels reached, the boosts, characters, baby birds and animals
/// that join at their levels, the map regions and the dragon levels.
/// </summary>
public class UnlockManager : WelrinorSingleton<UnlockManager>
{
    public const int LEVELS_PER_REGION = 20;
    private const int DRAGON_LEVEL_GAP = 25;

    /// <summary>
    /// Levels whose unlock offers the welcome pack on the map, and levels that ask for a rating.
    /// </summary>
    public static readonly int[] WELCOME_PACK_LEVEL = { 12, 30, 60 };
    public static readonly int[] RATE_LEVELS = { 20, 40, 80 };

    /// <summary>
    /// From this level on, the map may show an interstitial among its popups.
    /// </summary>
    public const int MIN_LEVEL_FOR_AD = 20;

    /// <summary>
    /// The level at which each boost opens.
    /// </summary>
    private static readonly Dictionary<BoostType, int> boostUnlockLevel = new Dictionary<BoostType, int>
    {
        { BoostType.Star, 1 }, { BoostType.Bomb, 4 }, { BoostType.Magic, 7 }, { BoostType.PlusBalls, 10 },
        { BoostType.Arrow, 12 }, { BoostType.PeekUp, 18 }, { BoostType.Fireball, 25 }, { BoostType.Snake, 32 },
        { BoostType.ThreeBubbles, 40 }, { BoostType.DoubleScore, 50 }
    };

    /// <summary>
    /// The level at which each character, baby bird and background animal joins.
    /// </summary>
    public Dictionary<CharacterTheme, int> characterThemeUnlockMap = new Dictionary<CharacterTheme, int>
    {
        { CharacterTheme.Kid, 1 }, { CharacterTheme.Waitress, 15 }, { CharacterTheme.Vendor, 30 },
        { CharacterTheme.ShopKeeper, 60 }, { CharacterTheme.CandyMaker, 100 }, { CharacterTheme.Chef, 150 }
    };

    private static readonly Dictionary<RescueBirdTheme, int> babyBirdUnlockLevel = new Dictionary<RescueBirdTheme, int>
    {
        { RescueBirdTheme.FlyAway_Bird_Blue, 1 }, { RescueBirdTheme.FlyAway_Bird_Red, 5 }, { RescueBirdTheme.FlyAway_Bird_Yellow, 9 },
        { RescueBirdTheme.FlyAway_Bird_Green, 13 }, { RescueBirdTheme.FlyAway_Bird_Pink, 20 }, { RescueBirdTheme.FlyAway_Bird_Purple, 27 },
        { RescueBirdTheme.Attacking_Bird_First, 25 }, { RescueBirdTheme.Attacking_Bird_Second, 75 }
    };

    private static readonly Dictionary<Animals, int> animalUnlockLevel = new Dictionary<Animals, int>
    {
        { Animals.Bg_Creature_1, 3 }, { Animals.Bg_Creature_2, 8 }, { Animals.Bg_Creature_3, 16 }, { Animals.Bg_Creature_4, 22 }
    };

    private static readonly Dictionary<EnemyTheme, int> dragonUnlockLevel = new Dictionary<EnemyTheme, int>
    {
        { EnemyTheme.Minion_First, 25 }, { EnemyTheme.Minion_Second, 50 }, { EnemyTheme.Minion_Third, 75 },
        { EnemyTheme.MiniBoss_Darla, 100 }, { EnemyTheme.Boss_MadDoc, 200 }
    };

    /// <summary>
    /// The special bubbles, each shown to the player with its card on the level where it first appears.
    /// </summary>
    public NewBall[] newBalls =
    {
        new NewBall(6, BubbleType.THUNDERBALL), new NewBall(11, BubbleType.BLACK_STONE), new NewBall(14, BubbleType.FROST_BUBBLE),
        new NewBall(17, BubbleType.STAR_BUBBLE), new NewBall(21, BubbleType.SKELETON_BUBBLE), new NewBall(24, BubbleType.STONE_BUBBLE),
        new NewBall(28, BubbleType.MUSHROOM), new NewBall(33, BubbleType.SMILEY_BUBBLE)
    };

    private List<int> dragonLevels;

    public int MaxLevelUnlocked
    {
        get { return LevelPlayerPrefs.GetMaxUnlockedLevel(); }
    }

    private bool IsUnlocked<T>(Dictionary<T, int> unlockLevels, T item)
    {
        int level;
        return unlockLevels.TryGetValue(item, out level) && MaxLevelUnlocked >= level;
    }

    public bool IsUnlocked(BoostType boost)
    {
        return IsUnlocked(boostUnlockLevel, boost);
    }

    public bool IsUnlocked(CharacterTheme character)
    {
        return IsUnlocked(characterThemeUnlockMap, character);
    }

    public bool IsUnlocked(EnemyTheme dragon)
    {
        return IsUnlocked(dragonUnlockLevel, dragon);
    }

    public bool IsUnlocked(RescueBirdTheme babyBird)
    {
        return IsUnlocked(babyBirdUnlockLevel, babyBird);
    }

    public CharacterTheme GetRandomUnlockedCharacter()
    {
        return WelrinorRandom.pickRandom(new List<CharacterTheme>(characterThemeUnlockMap.Keys).FindAll(IsUnlocked));
    }

    /// <summary>
    /// What joins at the level; with onlyNew, only while the level is the newest one reached, so that it is
    /// shown the first time the level is played.
    /// </summary>
    private T ToUnlock<T>(Dictionary<T, int> unlockLevels, int level, bool onlyNew, T none)
    {
        if (!onlyNew || level == MaxLevelUnlocked)
        {
            foreach (KeyValuePair<T, int> pair in unlockLevels)
            {
                if (pair.Value == level)
                {
                    return pair.Key;
                }
            }
        }
        return none;
    }

    public BoostType ToUnlockBoost(int level, bool onlyNew)
    {
        return ToUnlock(boostUnlockLevel, level, onlyNew, BoostType.None);
    }

    public CharacterTheme ToUnlockCharacterTheme(int level, bool onlyNew)
    {
        return ToUnlock(characterThemeUnlockMap, level, onlyNew, CharacterTheme.None);
    }

    public RescueBirdTheme ToUnlockBabyBirdTheme(int level, bool onlyNew)
    {
        return ToUnlock(babyBirdUnlockLevel, level, onlyNew, RescueBirdTheme.None);
    }

    public EnemyTheme ToUnlockDragonTheme(int level, bool onlyNew)
    {
        return ToUnlock(dragonUnlockLevel, level, onlyNew, EnemyTheme.Invalid);
    }

    public Animals ToUnlockAnimal(int level, bool onlyNew)
    {
        return ToUnlock(animalUnlockLevel, level, onlyNew, Animals.None);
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
                for (int level = DRAGON_LEVEL_GAP; level <= BranchPairSetup.MAXLEVEL; level += DRAGON_LEVEL_GAP)
                {
                    dragonLevels.Add(level);
                }
            }
            return dragonLevels;
        }
    }
}
