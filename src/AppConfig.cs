/*
 * Central tuning table and reward rules for the game: constants and arrays for lives, costs,
 * continues, gold gifts and boost prices, plus static helpers that turn the player's progress into
 * values. Arrow lengths depend only on the level passed in. The local gift timer and
 * ConfigAdjustFactor read shared state from the UnlockManager, ConfigDownloader, ItemManager and
 * LocalAnalytics singletons on every call, so the results change as the player progresses.
 * GetOrigRewardNumber maps a store product id to the currency it grants.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Welrinor;

/// <summary>
/// Generally game values
/// </summary>
public class AppConfig
{
	public const int INITIAL_LIFE_CAP = 4;
	public const int BASE_GOLD_VALUE = 50;
	public const int FULL_LIFE_COST = 40;
	public const int MAX_VIDEO_CONTINUE_NORMAL = 1;
	/// <summary>
	/// Works out to 960 seconds per life.
	/// </summary>
	public const float LIFE_TIMER_SEC = 16f * 60f;//16 minutes per life
	public const int TENSION_BALLS = 6 + 2;
	public const int CONTINUE_BALLS = 9;
	public const int PLUS_BALLS_BOOST_BALLS = 5;
	public const int FB_GIFT_GEM_GIFT_VALUE = 5;
	public const int FB_GIFT_LIFE_GIFT_VALUE = 1;
	public const int FB_CONNECT_GIFT_VALUE = 25;
	public static bool TEST = false;
	public static bool TEST_CHRISTMAS = false;
	public static bool TEST_RESOURCES = false;
	public static bool TEST_LEVELUP = false;

	public static int[] CONTINUE_REWARDED_VIDEO_BALLS = { 2, 3, 3, 4 };

	public class FirstGoldGift
	{
		public static int[] GoldGiftLocal = {20,25,26,27,30};
		public static int[] GoldGiftSpinWheel = { 20, 30, 40, 50 };
		public static int[] GoldGiftQuest = { 50,60,80 };
	}

	// Local
	public static int[] LocalGiftTime = { 450, 600, 750, 900, 1100 };// In seconds
	public static int[] GoldGiftRate = { 20, 25, 25, 40 }; // in percent
	public static int[] GoldGiftLocal = { 5, 5, 6, 7, 8 };
	public static int[] GoldGiftSpinWheel = { 8, 10, 12, 13 };
	public static int[] GoldGiftQuest = { 15, 20, 20, 30 };
	public static int[] GoldGiftFbLogin = { 10, 20, 20, 25 };
	public static int[] GoldGiftFbInvite = { 10, 10, 15};
	public static int[] GoldGiftFbTwitterPost = { 10, 10, 15};
	public static int[] GoldGiftRewardedVideo = { 5, 5, 7};

	public static int[] SPIN_WHEEL_COST = { 20, 30, 40, 50, 60, 70, 80 };

	public static int[] ContinueCost = { 50, 60, 70, 80, 90, 100, 110, 125 };
	public static int MAX_CONTINUE_COST = 350;

	public static class BoostCost
	{
		public const int ARROW = 35;
		public const int THREE_BUBBLE = 35;
		public const int DOUBLE_SCORE = 35;
		public const int PLUS_BALLS = 35;
		public const int BOMB = 35;
		public const int MAGIC = 35;
		public const int PEEK = 25;
		public const int FIREBALL = 40;
		public const int SNAKE = 40;
		public const int THREE_BOMBER = 40;
	}

	/// <summary>
	/// The thresholds are exclusive upper bounds: level 199 gives 22, level 200 gives 20, and 1000
	/// or more gives 16. Negative levels also get 22.
	/// </summary>
	public static int GetArrowLength(int level)
	{
		if (level < 200) return 22;
		if (level < 500) return 20;
		if (level < 1000) return 18;
		return 16;
	}

	/// <summary>
	/// Same stepping as GetArrowLength but with more bands: level 99 gives 6, level 100 gives 5,
	/// and 800 or more gives 2.
	/// </summary>
	public static int GetArrowExtenderLength(int level)
	{
		if (level < 100) return 6;
		if (level < 250) return 5;
		if (level < 500) return 4;
		if (level < 800) return 3;
		return 2;
	}

	public static float GetLocalGiftTime(int sessionGiftNum)
	{
		// The index is clamped, so a negative gift number uses the first entry and any number past
		// the end reuses the last one. For example, gift number 7 with max level 300 gives 1100 *
		// 1.2 = 1320 seconds.
		return GetLevelMulti()*AppConfig.LocalGiftTime[Mathf.Clamp(sessionGiftNum, 0, AppConfig.LocalGiftTime.Length - 1)];
	}

	/// <summary>
	/// Stepped by the highest level unlocked: up to 50 gives 0.6, above 1000 gives 1.8.
	/// </summary>
	static float GetLevelMulti()
	{
		// Needs UnlockManager.Instance to exist. Each bound is inclusive, so level 250 still gives
		// 1 and level 251 gives 1.2.
		int maxLevel = UnlockManager.Instance.MaxLevelUnlocked;
		if(maxLevel <= 50) return 0.6f;
		else if(maxLevel <= 250) return 1f;
		else if(maxLevel <= 500) return 1.2f;
		else if(maxLevel <= 750) return 1.4f;
		else if(maxLevel <= 1000) return 1.6f;
		else return 1.8f;
	}

	/// <summary>
	/// The raw product can range from 0.5 (web 0.5, others 1) up to 18 (2 * 3 * 3), so the clamp to
	/// 0.5..4 matters. For example, web 1.5 times 3000+ gems (3) gives 4.5, which is clamped to 4.
	/// </summary>
	public static float ConfigAdjustFactor { get { return Mathf.Clamp(GetWebMultiplier() * GetCurrentGemsMultiplier() * GetRichMultiplier(), 0.5f, 4); } }
	/// <summary> 
	/// Web configurable.
	/// </summary>
	static float GetWebMultiplier()
	{
		// Returns 1 when the downloader, its config or its setting block is missing. The
		// downloaded Adjust value is itself limited to 0.5..2.
		if (ConfigDownloader.HasInstance && ConfigDownloader.Instance.config != null && ConfigDownloader.Instance.config.setting != null)
		{
			return Mathf.Clamp(ConfigDownloader.Instance.config.setting.Adjust, 0.5f, 2f);
		}

		return 1;
	}

	static float GetCurrentGemsMultiplier()
	{
		// Tiers are checked from the highest down, so the first match wins. 2500 gems gives 2, and
		// 999 gives 1.
		int gems = ItemManager.Gems;
		
		if (gems >= 3 * 1000)
		{
			return 3f;
		}
		if (gems >= 2 * 1000)
		{
			return 2f;
		}
		if (gems >= 1000)
		{
			return 1.5f;
		}
		
		return 1f;
	}

	static float GetRichMultiplier()
	{
		if (LocalAnalytics.HasInstance)
		{
			// Same tiering as the gem multiplier, with thresholds of 100, 200 and 500 on the
			// purchase total. Without a LocalAnalytics instance the result is 1.
			long dollarsSpent = LocalAnalytics.Instance.GetDollarsInAppPurchase();

			if (dollarsSpent >= 5 * 100)
			{
				return 3f;
			}
			if (dollarsSpent >= 2 * 100)
			{
				return 2f;
			}
			if (dollarsSpent >= 100)
			{
				return 1.5f;
			}
		}

		return 1f;
	}

	/// <summary>
	/// Gem products grant gold and packs grant boosts. The LevelUp ids intentionally grant nothing
	/// and log nothing, while any other id logs an error and also returns an empty currency.
	/// </summary>
	public static Welrinor.BillingManager.Currency GetOrigRewardNumber(string productId)
	{
		switch (productId)
		{
		case "GemSmall":
			// Tied to BASE_GOLD_VALUE, so changing that constant changes this pack (currently 50
			// gold).
			return Welrinor.BillingManager.Currency.FromGold(BASE_GOLD_VALUE);
		case "GemMedium":
			return Welrinor.BillingManager.Currency.FromGold(250);
		case "GemLarge":
			return Welrinor.BillingManager.Currency.FromGold(520);
		case "GemExtraLarge":
			return Welrinor.BillingManager.Currency.FromGold(1060);
		case "GemExtraExtraLarge":
			return Welrinor.BillingManager.Currency.FromGold(2800);
		case "WelcomePack":
			return Welrinor.BillingManager.Currency.FromBoost(2, 5, 5, 5);
		case "PremiumPack":
			return Welrinor.BillingManager.Currency.FromBoost(5, 25, 25, 25);
		case "IndependencePack":
			return Welrinor.BillingManager.Currency.FromBoost(3, 11, 11, 25);
		case "ChristmasPack":
			return Welrinor.BillingManager.Currency.FromBoost(3, 10, 10, 25);

		case "LevelUp1":
		case "LevelUp2":
		case "LevelUp5":
			return Welrinor.BillingManager.Currency.Empty();
			
		default:
			WelrinorLog.Error("Unknown product id: " + productId);
			return Welrinor.BillingManager.Currency.Empty();
		}
	}
}
