/*
 * Gathers the game's fixed identifiers, store and ad-unit keys, screen-ratio limits and links, and
 * produces localized notification, sharing, rating and invite text. Each text getter first runs
 * CheckLanguage, which drops all four cached text arrays whenever the language code has changed.
 * The getter then rebuilds its own array from TextStrings if needed. It returns one entry picked
 * at random or, for notifications, shuffles and returns the whole array. The package name is
 * chosen at run time from build flags, and the promo picture path is picked at random on each
 * call.
 */
using UnityEngine;



using rowIds = Google2u.Localization.rowIds;
using Welrinor;

public class Communicator{
    #region Getting URLs
	public const string IOS_APP_ID = "YOUR_IOS_APP_ID";
	public const string MOGAS_IDENTITY = "YOUR_COGNITO_IDENTITY_POOL_ID";
    public static string[] MY_IOS_APPS = new string[]{
        "babywitch",
        "babychocolateland",
        "babypetrescue",
        "veggieparty",
        "bubbleblossom",
        "bubbleshooterwitch",
        "bubblebirdspop",
        "gummypop",
        "bubblefarmer",
        "bubblefrozenmania",
        "frozenbubblemania",
        "spacecatspop",
        "beachpop",
        "dreampop",
        "witchpop",
        "bubblebabies",
        "pandabubblepop",
        "cookiecheescake",
        "slotsbluediamond"
    };
    /// <summary>
    /// Candidate promo images for GetMyPromoPicPath, which picks one at random per call, so
    /// consecutive calls can return the same path.
    /// </summary>
    private static string[] myPromoPics = new string[]{
        "https://s3.amazonaws.com/gummypop.example/ref/interstitials/1.png"
        ,"https://s3.amazonaws.com/gummypop.example/ref/interstitials/2.png"
        ,"https://s3.amazonaws.com/gummypop.example/ref/interstitials/3.png"
        ,"https://s3.amazonaws.com/gummypop.example/ref/interstitials/4.png"
    };
    /// <summary>
    /// Each platform holds the same three member names, so callers can switch platform without
    /// changing which slot they ask for.
    /// </summary>
    public class AdmobUnits{
        public class Ios{
            public const string Interstitial =  "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
            public const string RewardedVideo =  "YOUR_ADMOB_IOS_REWARDED_VIDEO_ID";
            public const string InterstitialChartboost = "YOUR_ADMOB_IOS_INTERSTITIAL_CHARTBOOST_ID";
        }
        public class Android{
            public const string Interstitial =  "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
            public const string RewardedVideo =  "YOUR_ADMOB_ANDROID_REWARDED_VIDEO_ID";
            public const string InterstitialChartboost = "YOUR_ADMOB_ANDROID_INTERSTITIAL_CHARTBOOST_ID";
        }
    }
    public class GameIcons{
        public const string Android = "Assets/GameIcons/gameicon-android.png";
        public const string Underground = "Assets/GameIcons/gameicon-underground.png";
    }
    public static bool HAS_TWO_AMAZON_APPS = false;
	public const string DEFAULT_CHINESE_CODE = "ZH-CN";
    /// <summary>
    /// The first pair bounds the screen width-to-height ratios the layout supports; the second pair
    /// is a separate, narrower range used for canvas scaling.
    /// </summary>
    public class SupportedAspectRatio{
        public const float MIN_ASPECT_RATIO = 1.3f; // Will support from iPad Air Size
        public const float MAX_ASPECT_RATIO = 2.2f; // iPhone X OR later
        public const float CANVAS_SCALOR_MIN_AR = 1.3333f;
        public const float CANVAS_SCALOR_MAX_AR = 1.7778f;
    }
    public class AndroidNotificationIcons{
        public const string CURRENCY_ICON = "currency";
        public const string LIFE_ICON     = "life";
        public const string SPIN_WHEEL_ICON = "spinwheel";
        public const string DEFAULT_ICON 	= "gameicon";
        public const string PUFFY_ICON 	= "puffy";
    }
    #endregion
    public const string GAME_NAME = "Gummy Pop";
	public const string WEBSITE_LINK = "gummypop.example";
    public const string OOGA_LINK = "short.example/gp";
	public const string WEBSITE_URI = "http://gummypop.example";
    public const string PACKAGE_NAME = "com.calvolin.GummyPop";
	public const string PACKAGE_NAME_AMAZON = "com.calvolin.GummyPop";
	public const string PACKAGE_NAME_UNDERGROUND = "com.calvolin.GummyPop.underground";
	public const string BUNDLE_ID = "com.calvolin.GummyPop";
    public const string IOS_URL_SCHEME = "gummypop";
    /// <summary>
    /// The checks run in a fixed order: IsAmazonUnderground is tested before IsAmazon, so a build
    /// where both report true still gets the underground package. With neither true, the default
    /// package is returned.
    /// </summary>
    public static string PACKAGE{
        get{
            if (WelrinorLibSetting.IsAmazonUnderground())
                return PACKAGE_NAME_UNDERGROUND;
            if (WelrinorLibSetting.IsAmazon())
                return PACKAGE_NAME_AMAZON;
            return PACKAGE_NAME;
        }
    }
    public const string LEVEL_CONFIG_FOLDER_PATH = "https://data.example/gummypop/gameconfig/";
    /// <summary>
    /// Matches the exact, case-sensitive id; any id not listed, including null, falls through the
    /// switch and yields an empty string, which callers must treat as unknown.
    /// </summary>
    public static string GetMogasGameIdFromFbGameId(string fbGameId){
        switch(fbGameId){
            case "YOUR_FB_APP_ID_BABY_PET_RESCUE":return "BabyPetRescue";
            case "YOUR_FB_APP_ID_BABY_WITCH":return "BabyWitch";
            case "YOUR_FB_APP_ID_VEGGIE_PARTY":return "VeggieParty";
            case "YOUR_FB_APP_ID_BUBBLE_BLOSSOM":return "BubbleBlossom";
            case "YOUR_FB_APP_ID_BABY_BUBBLE_BIRD":return "BabyBubbleBird";
            case "YOUR_FB_APP_ID_BUBBLE_SHOOTER_WITCH":return "BubbleShooterWitch";
            case "YOUR_FB_APP_ID_BUBBLE_BIRDS_POP":return "BubbleBirdsPop";
            case "YOUR_FB_APP_ID_GUMMY_POP":return "GummyPop";
            case "YOUR_FB_APP_ID_BUBBLE_FARMER":return "BubbleFarmer";
            case "YOUR_FB_APP_ID_BUBBLE_FROZEN_MANIA":return "BubbleFrozenMania";
            case "YOUR_FB_APP_ID_SPACE_CATS_POP":return "SpaceCatsPop";
        }
        return string.Empty;
    }
	public static string GetMyPromoPicPath(){
		return WelrinorRandom.pickRandom (myPromoPics);
	}
	#region Text Communiction
	/// <summary>
	/// Per-language caches that stay null until first requested; CheckLanguage clears all four
	/// together, so none keeps text from a previous language.
	/// </summary>
	static string[] missYouText,sharingText,rateMeText,inviteFacebook;
	static string lastLanguage;
	/// <summary>
	/// lastLanguage starts null, so the first call takes the reset branch, which is harmless
	/// because the caches are still null. Example: the code changes from EN to DE, all four arrays
	/// become null, and each getter rebuilds its own array in DE on its next call.
	/// </summary>
	static void CheckLanguage(){
		if (lastLanguage != TextStrings.Instance.LanguageCode){
			missYouText   = null;
			sharingText   = null;
			rateMeText    = null;
			inviteFacebook= null;
		}
		// Store the recent language code
		lastLanguage = TextStrings.Instance.LanguageCode;
	}
    static string GAME_LINK{
		get{
            return OOGA_LINK;
		}
	}
	public static string[] GetMissYouNotificationText(){
		CheckLanguage();
		if (missYouText == null){
			missYouText = new string[]{
				TextStrings.Get(rowIds.ID_NOTI_MSG_1)
				,TextStrings.Get(rowIds.ID_NOTI_MSG_2)
				,TextStrings.Get(rowIds.ID_NOTI_MSG_3)
				,TextStrings.Get(rowIds.ID_NOTI_MSG_4)
				,TextStrings.Get(rowIds.ID_NOTI_MSG_5)
				,TextStrings.Get(rowIds.ID_NOTI_MSG_6)
				,TextStrings.Get(rowIds.ID_NOTI_MSG_7)
				,TextStrings.Get(rowIds.ID_NOTI_MSG_8)
				,TextStrings.Get(rowIds.ID_NOTI_MSG_9)
				,TextStrings.Get(rowIds.ID_NOTI_MSG_10)
			};
		}
		// Any return value of Shuffle is ignored and the cached array itself is returned, so every
		// caller gets the same instance in whatever order the latest call left it, and a caller
		// that edits it changes the cache.
		WelrinorExtensions.Shuffle(missYouText);
		return missYouText;
	}
	public static string  GetSharingTextWithoutLink(){
		CheckLanguage();
		if (sharingText == null){
			// The game name is formatted in when the cache is built, so these strings stay fixed
			// until the language changes.
			sharingText = new string[]{
				 TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_1, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_2, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_3, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_4, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_5, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_6, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_7, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_8, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_9, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_10, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_11, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_12, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_13, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_14, GAME_NAME)
				,TextStrings.GetFmt(rowIds.ID_SHARE_TEXT_15, GAME_NAME)
			};
		}
		return WelrinorRandom.pickRandom(sharingText);
	}
	public static string GetSharingText(){
        // Joins a random share text and GAME_LINK with one space; GetSharingTextWithoutLink does
        // the language check itself.
        return GetSharingTextWithoutLink () + " " + GAME_LINK;
	}
	/// <summary>
	/// Uses the same lazy per-language build as the other getters and returns one of the seven
	/// entries at random on each call.
	/// </summary>
	public static string RateMeDialog(){
		CheckLanguage();
		if (rateMeText == null){
			rateMeText = new string[]{
				TextStrings.Get(rowIds.ID_RATE_TEXT_1)
				,TextStrings.Get(rowIds.ID_RATE_TEXT_2)
				,TextStrings.Get(rowIds.ID_RATE_TEXT_3)
				,TextStrings.Get(rowIds.ID_RATE_TEXT_4)
				,TextStrings.Get(rowIds.ID_RATE_TEXT_5)
				,TextStrings.Get(rowIds.ID_RATE_TEXT_6)
				,TextStrings.Get(rowIds.ID_RATE_TEXT_7)
            };
		}
		return WelrinorRandom.pickRandom(rateMeText);
	}
	public static string FbInviteDialog(){
		CheckLanguage();
		if (inviteFacebook == null){
			// The play-with-friends text is the first entry and sits in the random pool with the
			// seven invite variants, giving eight entries in all.
			inviteFacebook = new string[]{
				TextStrings.Get(rowIds.ID_PLAY_FRIENDS)
				,TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_1)
				,TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_2)
				,TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_3)
				,TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_4)
				,TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_5)
				,TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_6)
				,TextStrings.Get(rowIds.ID_INVITE_FRIENDS_TEXT_7)
			};
		}
		return WelrinorRandom.pickRandom(inviteFacebook);		
	}
	#endregion

	public const string MY_GOOGLE_DEV_URL = "market://search?q=pub:CalvoLin";
}
