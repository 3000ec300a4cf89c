/*
 * Holds the inspector-assigned sprites and prefabs for the game's UI and maps game enums to the
 * matching asset. The assets are grouped into serializable classes so that each group folds out as
 * one field in the Unity inspector. Most Get methods switch from one enum to one field of a group.
 * GetLevel instead resolves a level to a region through UnlockManager, takes that region's
 * GameView, and searches levelSprites for the theme set whose theme matches.
 */
using System;
using UnityEngine;

using Welrinor;

public class SpriteLoader : WelrinorSingletonSafe<SpriteLoader>
{
  /// <summary>
  /// Holds GameObject prefabs rather than sprites, for map-button and death effects.
  /// </summary>
  [Serializable]
  public class Effects
  {
    public GameObject PowerMapButton;
    public GameObject DragonMapButton;
    public GameObject WitchMapButton;
    public GameObject DragonDeathEffect;
    public GameObject gateWall;
    public GameObject miniBossMapButtonDestroyed;
    public GameObject bossMapButtonDestroyed;
  }

  [Serializable]
  public class BoostButtonSprites
  {
    public Sprite locked;
    public Sprite arrow;
    public Sprite color;
    public Sprite bomb;
    public Sprite peek;
    public Sprite threebubble;
    public Sprite doubleScore;
    public Sprite pluballs;
    public Sprite snake;
    public Sprite fireball;
  }

  [Serializable]
  public class BoostIconSprites
  {
    public Sprite arrow;
    public Sprite color;
    public Sprite bomp;
    public Sprite peek;
    public Sprite threebubble;
    public Sprite doubleScore;
    public Sprite pluballs;
    public Sprite snake;
    public Sprite fireball;
  }

  [Serializable]
  public class GemSprites
  {
    public Sprite goldIcon;
    public Sprite goldSmall;
    public Sprite goldMedium;
    public Sprite goldLarge;
    public Sprite goldExtraLarge;
    public Sprite goldExtraExtraLarge;
  }

  [Serializable]
  public class PackSprites
  {
    public Sprite welcome;
    public Sprite premium;
    public Sprite independence;
    public Sprite christmas;
  }

  [Serializable]
  public class ItemSprites
  {
    public Sprite life;
    public Sprite levelUp;
  }

  [Serializable]
  public class Frames
  {
    public Sprite defaultFrame;
    public Sprite invitableFrame;
  }

  [Serializable]
  public class OtherSprites
  {
    public Sprite giftBox;
    public Sprite adminGift;

    public Sprite warningIcon;

    public Sprite leaderboardStar;
    public Sprite invitableStar;
    public Sprite questStar;
    public Sprite winnerCrown;
    public Sprite santa;
  }

  [Serializable]
  public class BubbleHelpSprites
  {
    public Sprite thunderBall;
    public Sprite blackStone;
    public Sprite frostBubble;
    public Sprite starBubble;
    public Sprite skeletonBubble;
    public Sprite stoneBubble;
    public Sprite mushroom;
    public Sprite smileyBubble;
  }

  [Serializable]
  public class AnimalIcons
  {
    public Sprite creature_1;
    public Sprite creature_2;
    public Sprite creature_3;
    public Sprite creature_4;
  }

  [Serializable]
  public class RescueBirdsIcons
  {
    public Sprite birdyBlue;
    public Sprite birdyDarkGreen;
    public Sprite birdyGreen;
    public Sprite birdyRed;
    public Sprite birdyYellow;
    public Sprite birdyLightGreen;
    public Sprite birdyPink;
    public Sprite birdyPurple;
    public Sprite attackingBirdFirst;
    public Sprite attackingBirdSecond;
  }

  [Serializable]
  public class EnemyIcons
  {
    public Sprite minionFirst;
    public Sprite minionSecond;
    public Sprite minionThird;
    public Sprite miniBoss;
    public Sprite boss;
  }

  [Serializable]
  public class CharacterIcons
  {
    public Sprite kid;
    public Sprite vendor;
    public Sprite shopKeeper;
    public Sprite waitress;
    public Sprite candyMaker;
    public Sprite chef;
  }

  [Serializable]
  public class MapButtonIcons
  {
    public Sprite localGift;
    public Sprite spinWheel;
    public Sprite quest;
  }

  [Serializable]
  public class LevelButtonThemeSet
  {
    public LevelButtonTheme theme;
    public GameObject buttonPrefab;
    public Sprite currentLevel;
    public Sprite lockedLevel;
    public Sprite unlockedLevel;
    public Sprite zeroStar;
    public Sprite oneStar;
    public Sprite twoStar;
    public Sprite threeStar;
  }

  [Serializable]
  public class GameView
  {
    public LevelButtonTheme levelButton;
    public WallColor wallColor;
    public string topBgName; // path and file suffix
    public string bgClipName; // path
  }

  #region Inspectors
  public Effects effects;
  public BoostButtonSprites boostButton;
  public BoostIconSprites boostIcon;
  public GemSprites inAppItems;
  public PackSprites packSprites;
  public ItemSprites itemSprites;
  public Frames frames;
  public BubbleHelpSprites bubbleSprites;
  public AnimalIcons animalIcon;
  public RescueBirdsIcons babyBirdIcon;
  public CharacterIcons characterIcon;
  /// <summary>
  /// A second CharacterIcons instance that holds the crying variants; only GetCharacterCryingIcon
  /// reads it.
  /// </summary>
  public CharacterIcons characterCryingIcon;
  public EnemyIcons dragonIcon;
  public MapButtonIcons mapIcon;
  /// <summary>
  /// Searched by theme in GetLevel, not indexed by region.
  /// </summary>
  public LevelButtonThemeSet[] levelSprites;
  public OtherSprites others;

  // for star UI
  public Sprite emptyStar;
  public Sprite fillStar;
  public Sprite iconStarPopUp;

  /// <summary>
  /// GetLevel falls back to views[0] for an out-of-range region, so this array needs at least one
  /// entry.
  /// </summary>
  public GameView[] views;
  #endregion

  public SpriteLoader.LevelButtonThemeSet GetLevel(int level)
  {
    // For example, a level in region 2 uses views[2].levelButton as the theme to search for. A
    // region outside views is logged and treated as region 0.
    var index = UnlockManager.Instance.GetMyRegion(level);
    if (index < 0 || index >= views.Length)
    {
      WelrinorLog.Error("Invalid Index: " + index + " for level : " + level);
      index = 0;
    }

    foreach (var themeSet in levelSprites)
    {
      if (themeSet.theme == views[index].levelButton)
      {
        return themeSet;
      }
    }

    // When no set carries the region's theme, a random set is returned rather than null.
    return WelrinorRandom.pickRandom(levelSprites);
  }

  public Sprite GetBubbleSprite(BubbleType bubbleType)
  {
    switch (bubbleType)
    {
      case BubbleType.THUNDERBALL: return bubbleSprites.thunderBall;
      case BubbleType.BLACK_STONE: return bubbleSprites.blackStone;
      case BubbleType.FROST_BUBBLE: return bubbleSprites.frostBubble;
      case BubbleType.STAR_BUBBLE: return bubbleSprites.starBubble;
      case BubbleType.SKELETON_BUBBLE: return bubbleSprites.skeletonBubble;
      case BubbleType.STONE_BUBBLE: return bubbleSprites.stoneBubble;
      case BubbleType.MUSHROOM: return bubbleSprites.mushroom;
      case BubbleType.SMILEY_BUBBLE: return bubbleSprites.smileyBubble;
    }
    // Unknown bubble types are logged and return null; the boost, animal, bird and enemy lookups
    // below return null without logging.
    WelrinorLog.Error("Unknown bubble type: " + bubbleType);
    return null;
  }

  public Sprite GetBoostButtonSprite(BoostType boostType)
  {
    switch (boostType)
    {
      case BoostType.Magic: return boostButton.color;
      case BoostType.Bomb: return boostButton.bomb;
      case BoostType.Arrow: return boostButton.arrow;
      case BoostType.PlusBalls: return boostButton.pluballs;
      case BoostType.Snake: return boostButton.snake;
      case BoostType.Fireball: return boostButton.fireball;
      case BoostType.ThreeBubbles: return boostButton.threebubble;
      case BoostType.PeekUp: return boostButton.peek;
      case BoostType.DoubleScore: return boostButton.doubleScore;
    }
    // Any BoostType without a case here returns null.
    return null;
  }
  public Sprite GetBoostIconSprite(BoostType boostType)
  {
    switch (boostType)
    {
      case BoostType.Magic: return boostIcon.color;
      case BoostType.Bomb: return boostIcon.bomp;
      case BoostType.Arrow: return boostIcon.arrow;
      case BoostType.PlusBalls: return boostIcon.pluballs;
      case BoostType.Snake: return boostIcon.snake;
      case BoostType.Fireball: return boostIcon.fireball;
      case BoostType.ThreeBubbles: return boostIcon.threebubble;
      case BoostType.PeekUp: return boostIcon.peek;
      case BoostType.DoubleScore: return boostIcon.doubleScore;
    }
    return null;
  }
  
  public Sprite GetCharacterIcon(CharacterTheme character)
  {
    switch (character)
    {
      case CharacterTheme.Kid: 
        // The Kid icon switches to the santa sprite while SeasonalPackManager reports Christmas;
        // no other character has a seasonal variant.
        return SeasonalPackManager.Instance.IsChristmas ? others.santa : characterIcon.kid;
      case CharacterTheme.CandyMaker: return characterIcon.candyMaker;
      case CharacterTheme.ShopKeeper: return characterIcon.shopKeeper;
      case CharacterTheme.Waitress: return characterIcon.waitress;
      case CharacterTheme.Vendor: return characterIcon.vendor;
      case CharacterTheme.Chef: return characterIcon.chef;
    }
    WelrinorLog.Error("GetCharacterIcon: Invalid character: " + character);
    return null;
  }

  public Sprite GetCharacterCryingIcon(CharacterTheme character)
  {
    switch (character)
    {
      case CharacterTheme.Waitress: return characterCryingIcon.kid;
      case CharacterTheme.Vendor: return characterCryingIcon.vendor;
      case CharacterTheme.ShopKeeper: return characterCryingIcon.waitress;
      case CharacterTheme.Kid: return characterCryingIcon.shopKeeper;
      case CharacterTheme.CandyMaker: return characterCryingIcon.candyMaker;
      case CharacterTheme.Chef: return characterCryingIcon.chef;
    }
    WelrinorLog.Error("GetCharacterCryingIcon: Invalid character: " + character);
    return null;
  }

  public Sprite GetAnimalIcon(Animals animal)
  {
    switch (animal)
    {
      case Animals.Bg_Creature_1: return animalIcon.creature_1;
      case Animals.Bg_Creature_2: return animalIcon.creature_2;
      case Animals.Bg_Creature_3: return animalIcon.creature_3;
      case Animals.Bg_Creature_4: return animalIcon.creature_4;
    }
    // Animals values other than the four creatures return null.
    return null;
  }

  public Sprite GetBabyBirdIcon(RescueBirdTheme babybird)
  {
    switch (babybird)
    {
      case RescueBirdTheme.FlyAway_Bird_Blue: return babyBirdIcon.birdyBlue;
      case RescueBirdTheme.FlyAway_Bird_Red: return babyBirdIcon.birdyRed;
      case RescueBirdTheme.FlyAway_Bird_Yellow: return babyBirdIcon.birdyYellow;
      case RescueBirdTheme.FlyAway_Bird_Green: return babyBirdIcon.birdyGreen;
      case RescueBirdTheme.FlyAway_Bird_Pink: return babyBirdIcon.birdyPink;
      case RescueBirdTheme.FlyAway_Bird_Purple: return babyBirdIcon.birdyPurple;

      case RescueBirdTheme.Attacking_Bird_First: return babyBirdIcon.attackingBirdFirst;
      case RescueBirdTheme.Attacking_Bird_Second: return babyBirdIcon.attackingBirdSecond;

      // Obsolete themes still resolve to their own sprites instead of null.
      case RescueBirdTheme.Bird_DarkGreen_Obsolete: return babyBirdIcon.birdyDarkGreen;
      case RescueBirdTheme.Bird_LightGreen_Obsolete: return babyBirdIcon.birdyLightGreen;
    }
    return null;
  }

  public Sprite GetDragonIcon(EnemyTheme dragon)
  {
    switch (dragon)
    {
      // Enemy themes map to the dragonIcon group: three minions, the mini boss and the boss.
      case EnemyTheme.Minion_First: return dragonIcon.minionFirst;
      case EnemyTheme.Minion_Second: return dragonIcon.minionSecond;
      case EnemyTheme.Minion_Third: return dragonIcon.minionThird;
      case EnemyTheme.MiniBoss_Darla: return dragonIcon.miniBoss;
      case EnemyTheme.Boss_MadDoc: return dragonIcon.boss;
    }
    return null;
  }
}
