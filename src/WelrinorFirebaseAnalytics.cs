/*
 * Static helpers that turn game events into Firebase Analytics events and user properties. Every
 * sender checks WelrinorFirebaseManager.IsFirebaseEnabled, and Log and SetUserProperty check it
 * again. With the shown method returning false, no event or property reaches Firebase. Events go
 * through Log, which first sets the current screen from the level and scene. Many game-specific
 * hits are folded into select_content via SendContentSelected.
 */
using Welrinor;
using System.Collections.Generic;
using UnityEngine;

public class WelrinorFirebaseAnalytics
{
    public static void SendLevelStartHit(int levelNum)
    {
        if (!WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            return;
        }
        Log("level_start", new Firebase.Analytics.Parameter[1]
        {
            new Firebase.Analytics.Parameter("level_name", levelNum.ToLevelString())
        });
    }

    /// <summary>
    /// One level result produces up to four events, each checked on its own: the custom level
    /// monitor event, level_end, level_up with the star count as its value, and post_score.
    /// </summary>
    public static void SendLevelMonitorHit(int levelNum, int balls, int score, string resultValue, int stars = 0)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Log(Constants.Firebase.Events.LevelMonitor.EVENT_NAME, new Firebase.Analytics.Parameter[4]
            {
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.LevelMonitor.LEVEL_KEY, levelNum),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.LevelMonitor.BALLS_KEY, balls),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.LevelMonitor.SCORE_KEY, score),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.LevelMonitor.RESULT_KEY, resultValue)
            });
        }
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Log("level_end", new Firebase.Analytics.Parameter[2]
            {
                new Firebase.Analytics.Parameter("level_name", levelNum.ToLevelString()),
                new Firebase.Analytics.Parameter("success", resultValue)
            });
        }
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Log("level_up", new Firebase.Analytics.Parameter[2]
            {
                new Firebase.Analytics.Parameter("level", levelNum),
                new Firebase.Analytics.Parameter("value", stars)
            });
        }
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Log("post_score", new Firebase.Analytics.Parameter[3]
            {
                new Firebase.Analytics.Parameter("level", levelNum),
                new Firebase.Analytics.Parameter("score", balls),
                new Firebase.Analytics.Parameter("value", balls)
            });
        }
    }

    /// <summary>
    /// Records one boost spent at a level. The currency name is BOOST_PRE followed by the enum
    /// value's name, the amount is always 1, and the level string is the item.
    /// </summary>
    public static void SendBoostSpendHit(BoostType boost, int level)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Log("spend_virtual_currency", new Firebase.Analytics.Parameter[3]
            {
                new Firebase.Analytics.Parameter("virtual_currency_name", Constants.Firebase.VirtualCurrencyNames.BOOST_PRE + boost),
                new Firebase.Analytics.Parameter("value", 1L),
                new Firebase.Analytics.Parameter("item_name", level.ToLevelString())
            });
        }
    }

    /// <summary>
    /// Gem spending, with the spent amount as the value and the source as the item.
    /// </summary>
    public static void SendCurrencySpendHit(int num, string source)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Log("spend_virtual_currency", new Firebase.Analytics.Parameter[3]
            {
                new Firebase.Analytics.Parameter("virtual_currency_name", Constants.Firebase.VirtualCurrencyNames.GEMS),
                new Firebase.Analytics.Parameter("value", num),
                new Firebase.Analytics.Parameter("item_name", source)
            });
        }
    }

    /// <summary>
    /// Boost gains are logged twice: once as earn_virtual_currency with the boost's currency name
    /// and count, and once as select_content under BOOST_ADDED with the source as the item.
    /// </summary>
    public static void SendBoostAddedHit(BoostType boost, string source, int num)
    {
        if (!WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            return;
        }
        Log("earn_virtual_currency", new Firebase.Analytics.Parameter[2]
        {
            new Firebase.Analytics.Parameter("virtual_currency_name", Constants.Firebase.VirtualCurrencyNames.BOOST_PRE + boost),
            new Firebase.Analytics.Parameter("value", num)
        });
        SendContentSelected(Constants.Firebase.ContentCategoryValues.BOOST_ADDED, source, num);
    }

    /// <summary>
    /// Same pairing as SendBoostAddedHit but for gems. Here the earn event also carries the source
    /// as item_name, and the follow-up uses GEMS_ADDED.
    /// </summary>
    public static void SendCurrencyAddedHit(int num, string source)
    {
        if (!WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            return;
        }
        Log("earn_virtual_currency", new Firebase.Analytics.Parameter[3]
        {
            new Firebase.Analytics.Parameter("virtual_currency_name", Constants.Firebase.VirtualCurrencyNames.GEMS),
            new Firebase.Analytics.Parameter("value", num),
            new Firebase.Analytics.Parameter("item_name", source)
        });
        SendContentSelected(Constants.Firebase.ContentCategoryValues.GEMS_ADDED, source, num);
    }

    public static void SendLoginHit(string platform)
    {
        if (!WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            return;
        }
        // The platform is kept as a user property as well as sent as the event's sign-up method.
        SetUserProperty("sign_up_method", platform);
        Log("sign_up", new Firebase.Analytics.Parameter[1]
        {
            new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterSignUpMethod, platform)
        });
    }

    /// <summary>
    /// Each goal string becomes the achievement id of an unlock_achievement event.
    /// </summary>
    public static void SendGoalHit(string goal)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Log("unlock_achievement", new Firebase.Analytics.Parameter[1]
            {
                new Firebase.Analytics.Parameter("achievement_id", goal)
            });
        }
    }

    public static void SendBoostPackPurchased(int packCount)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            // The pack size, formatted by ToBallsString, becomes the item id; the value is 0.
            SendContentSelected(Constants.Firebase.ContentCategoryValues.BOOST_PACK_SIZE, packCount.ToBallsString(), 0L);
        }
    }

    public static void ThemeCharacterSelected(CharacterTheme character)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            // The character's enum name becomes the item id under THEME_CHARACTER.
            SendContentSelected(Constants.Firebase.ContentCategoryValues.THEME_CHARACTER, character.ToString(), 0L);
        }
    }

    /// <summary>
    /// The button category is used as the content category, with the button name as the item and 0
    /// as the value.
    /// </summary>
    public static void SendButtonHit(string buttonName, string buttonCategory)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            SendContentSelected(buttonCategory, buttonName, 0L);
        }
    }

    /// <summary>
    /// The gift id is the item and its coin award is the value.
    /// </summary>
    public static void SendAdminGiftHit(AdminGift gift)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            SendContentSelected(Constants.Firebase.ViewedCategoryValues.ADMIN_GIFT, gift.Id, gift.AwardCoins);
        }
    }

    public static void SendNotificationHit(string title, string description)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            SendContentSelected(Constants.Firebase.ViewedCategoryValues.NOTIFICATION, description, 0L);
        }
    }

    /// <summary>
    /// Here and in SendLambdaError, the category joins a prefix with the API path or function name,
    /// so each gets its own category. The error text becomes the item.
    /// </summary>
    public static void SendCloudAPIError(string apiPath, string requestJson, string error)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            SendContentSelected(Constants.Firebase.ViewedCategoryValues.CLOUD_ERROR_PRE + apiPath, error, 0L);
        }
    }

    public static void SendLambdaError(string functionName, string request, string error)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            SendContentSelected(Constants.Firebase.ViewedCategoryValues.LAMBDA_ERROR_PRE + functionName, error, 0L);
        }
    }

    /// <summary>
    /// The category is UNITY_PRE followed by the LogType name, such as Error. The item joins the
    /// message and the stack trace with two colons.
    /// </summary>
    public static void SendErrorHit(string logString, string stackTrace, LogType type)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            SendContentSelected(Constants.Firebase.ViewedCategoryValues.UNITY_PRE + type, logString + "::" + stackTrace, 0L);
        }
    }

    /// <summary>
    /// Shared content is logged as Firebase's share event, with the category as the content type
    /// plus the item id.
    /// </summary>
    public static void SendShareHit(string category, string itemId)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Log("share", new Firebase.Analytics.Parameter[2]
            {
                new Firebase.Analytics.Parameter("content_type", category),
                new Firebase.Analytics.Parameter("item_id", itemId)
            });
        }
    }

    /// <summary>
    /// Action, SKU and the tier BillingManager gives for that SKU are always sent. Transaction id,
    /// error and purchase object are added only when non-empty, so a failed purchase with no
    /// transaction id sends four parameters.
    /// </summary>
    public static void SendPurchaseHit(string action, string sku, string transactionId = null, string error = null, string purchaseObj = null)
    {
        if (!WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            return;
        }
        List<Firebase.Analytics.Parameter> list = new List<Firebase.Analytics.Parameter>();
        list.Add(new Firebase.Analytics.Parameter(Constants.Firebase.Events.Purchase.ACTION_KEY, action));
        list.Add(new Firebase.Analytics.Parameter(Constants.Firebase.Events.Purchase.SKU_KEY, sku));
        list.Add(new Firebase.Analytics.Parameter(Constants.Firebase.Events.Purchase.TIER_KEY, Welrinor.BillingManager.GetTier(sku)));
        if (!string.IsNullOrEmpty(transactionId))
        {
            list.Add(new Firebase.Analytics.Parameter(Constants.Firebase.Events.Purchase.TRANSACTION_ID_KEY, transactionId));
        }
        if (!string.IsNullOrEmpty(error))
        {
            list.Add(new Firebase.Analytics.Parameter(Constants.Firebase.Events.Purchase.ERROR_KEY, error));
        }
        if (!string.IsNullOrEmpty(purchaseObj))
        {
            list.Add(new Firebase.Analytics.Parameter(Constants.Firebase.Events.Purchase.PURCHASE_OBJ_KEY, purchaseObj));
        }
        // ToArray keeps the parameters in the order they were added.
        Log(Constants.Firebase.Events.Purchase.EVENT_NAME, list.ToArray());
    }

    public static void SendSystemInfo()
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            // Aspect ratio is height over width computed in double. A 1920 wide by 1080 high
            // screen gives 0.5625, and 1080 by 1920 portrait gives about 1.78; integer division
            // would give 0 or 1.
            Log(Constants.Firebase.Events.SystemInfo.EVENT_NAME, new Firebase.Analytics.Parameter[8]
            {
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.SystemInfo.WIDTH_KEY, Screen.width),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.SystemInfo.HEIGHT_KEY, Screen.height),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.SystemInfo.ASPECT_RATIO_KEY, (double)Screen.height / (double)Screen.width),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.SystemInfo.SYSTEM_LANGUAGE_KEY, Application.systemLanguage.ToString()),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.SystemInfo.OPERATING_SYSTEM_KEY, SystemInfo.operatingSystem),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.SystemInfo.DEVICE_MODEL_KEY, SystemInfo.deviceModel),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.SystemInfo.DEVICE_NAME_KEY, SystemInfo.deviceName),
                new Firebase.Analytics.Parameter(Constants.Firebase.Events.SystemInfo.DEVICE_TYPE_KEY, SystemInfo.deviceType.ToString())
            });
        }
    }

    /// <summary>
    /// Common funnel for game-specific hits: the category goes in content_type, the id in item_id
    /// and the number in value, which defaults to 0.
    /// </summary>
    public static void SendContentSelected(string contentCategory, string contentId, long val = 0L)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Log("select_content", new Firebase.Analytics.Parameter[3]
            {
                new Firebase.Analytics.Parameter("content_type", contentCategory),
                new Firebase.Analytics.Parameter("item_id", contentId),
                new Firebase.Analytics.Parameter("value", val)
            });
        }
    }

    /// <summary>
    /// Sets the property directly on the SDK; unlike the events, it does not set the current screen
    /// first.
    /// </summary>
    public static void SetUserProperty(string name, string value)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            Firebase.Analytics.FirebaseAnalytics.SetUserProperty(name, value);
        }
    }

    public static void Log(string name)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            // The screen is set before every event so each one is tied to the current level and
            // scene.
            SetLevelScreen();
            Firebase.Analytics.FirebaseAnalytics.LogEvent(name);
        }
    }

    public static void Log(string name, Firebase.Analytics.Parameter[] param)
    {
        if (WelrinorFirebaseManager.IsFirebaseEnabled())
        {
            SetLevelScreen();
            Firebase.Analytics.FirebaseAnalytics.LogEvent(name, param);
        }
    }

    private static void SetLevelScreen()
    {
        // The screen name is the current level as a level string, and the screen class is Unity-
        // followed by the active scene name.
        Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen(GlobalData.GetCurrentLevel().ToLevelString(), "Unity-" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
