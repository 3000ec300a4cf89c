/*
 * Groups fixed int and string values into nested classes: scene-level numbers, Firebase event
 * names with their parameter keys and allowed values, and Analytics categories, labels, purchase
 * sources and custom-dimension slots. Nothing here holds state or runs code. Every member is a
 * const, so its value is compiled into each place that reads it, and a change only reaches callers
 * that are rebuilt. In this document WelrinorGoogleAnalytics reads Analytics.CustomDimensions to
 * number the slots it fills on a hit. Several strings recur across groups, such as the login
 * platform names and "SpinWheel", so renaming one copy leaves the others unchanged.
 */
using UnityEngine;

namespace Welrinor
{
    public class Constants
    {
        /// <summary>
        /// Consecutive, distinct integers from PRELOADER = 0 to GAME = 5, declared in ascending
        /// order.
        /// </summary>
        public class Levels
        {
            public const int PRELOADER = 0;
            public const int UILOADER = 1;
            public const int GAMELOADER = 2;
            public const int MENU = 3;
            public const int MAP = 4;
            public const int GAME = 5;
        }

        /// <summary>
        /// Property and event keys in this group are lowercase snake_case, while the value strings
        /// are mostly PascalCase.
        /// </summary>
        public class Firebase
        {
            /// <summary>
            /// BOOST_PRE ends in an underscore, unlike GEMS and SPIN_WHEEL, so a suffix can follow
            /// it: "Boost_" + "X" gives "Boost_X".
            /// </summary>
            public class VirtualCurrencyNames
            {
                public const string GEMS = "Gems";
                public const string SPIN_WHEEL = "SpinWheel";
                public const string BOOST_PRE = "Boost_";
            }

            /// <summary>
            /// Mixes plain categories with three underscore-ended forms; CLOUD_ERROR and
            /// CLOUD_ERROR_PRE, and likewise the LAMBDA pair, differ only by that trailing
            /// underscore.
            /// </summary>
            public class ViewedCategoryValues
            {
                public const string ADMIN_GIFT = "AdminGift";
                public const string BUTTON = "Button";
                public const string MAP_BUTTON = "MapButton";
                public const string WELRINOR_CROSS = "WelrinorCross";
                public const string NOTIFICATION = "Notification";
                public const string CLOUD_ERROR = "CloudError";
                public const string LAMBDA_ERROR = "LambdaError";
                public const string UNITY_PRE = "Unity_";
                public const string CLOUD_ERROR_PRE = "CloudError_";
                public const string LAMBDA_ERROR_PRE = "LambdaError_";
            }

            /// <summary>
            /// SPIN_WHEEL here, VirtualCurrencyNames.SPIN_WHEEL and
            /// Analytics.PurchaseSource.SPIN_WHEEL are all the same "SpinWheel" string, so the
            /// value alone cannot tell them apart.
            /// </summary>
            public class ViewedNameValues
            {
                public const string REWARDED_VIDEO = "RewardedVideo";
                public const string LOCAL_GIFT = "LocalGift";
                public const string SPIN_WHEEL = "SpinWheel";
                public const string QUEST = "Quest";
                public const string IN_APP_PRODUCT = "InAppProduct";
                public const string THEME = "Theme";
                public const string SALE = "Sale";
                public const string WHATS_NEXT = "WhatsNext";
                public const string ADD_FRIEND = "AddFriend";
                public const string MAP_CROSS_PROMO = "MapCrossPromo";
                public const string GAME_CROSS_PROMO = "GameCrossPromo";
            }

            public class ContentCategoryValues
            {
                public const string BOOST_PACK_SIZE = "BoostPackSize";
                public const string THEME_CHARACTER = "ThemeCharacter";
                public const string GEMS_ADDED = "GemsAdded";
                public const string BOOST_ADDED = "BoostAdded";
            }

            /// <summary>
            /// The first six members share names with slots in Analytics.CustomDimensions
            /// (ADVERTISTING_ID through GAME_LANGUAGE), while SCREEN_RESOLUTION and ASPECT_RATIO
            /// have no slot there.
            /// </summary>
            public class UserProperties
            {
                public const string ADVERTISTING_ID = "adv_id";
                public const string DEVICE_ID = "device_id";
                public const string MOGAS_ID = "mogas_id";
                public const string GAME_SERVICE_ID = "game_service_id";
                public const string FB_ID = "fb_id";
                public const string GAME_LANGUAGE = "game_language";
                public const string SCREEN_RESOLUTION = "screen_resolution";
                public const string ASPECT_RATIO = "aspect_ratio";
            }

            /// <summary>
            /// These four share member names with the remaining CustomDimensions slots, so together
            /// with UserProperties they cover all ten; SESSION_COUNT's string is "session_num", not
            /// "session_count".
            /// </summary>
            public class HitProperties
            {
                public const string SESSION_COUNT = "session_num";
                public const string LEVEL_CONFIG_VERSION = "level_config_version";
                public const string LEVEL_NUM = "level_num";
                public const string GEMS_COUNT = "gems_count";
            }

            /// <summary>
            /// One nested class per event: EVENT_NAME, or ADDED_EVENT_NAME and SPEND_EVENT_NAME,
            /// holds the event name, the other members hold parameter keys, and value sets sit one
            /// level deeper where they exist.
            /// </summary>
            public class Events
            {
                public class Notifications
                {
                    public const string EVENT_NAME = "notifications";
                    public const string TITLE_KEY = "title";
                    public const string DESCRIPTION_KEY = "description";
                }

                /// <summary>
                /// Six parameter keys; ACTION_KEY is the one with a nested value set,
                /// PurchaseActionValues.
                /// </summary>
                public class Purchase
                {
                    public const string EVENT_NAME = "purchase";
                    public const string SKU_KEY = "sku";
                    public const string TIER_KEY = "tier";
                    public const string TRANSACTION_ID_KEY = "transaction_id";
                    public const string ERROR_KEY = "error";
                    public const string PURCHASE_OBJ_KEY = "purchase_obj";
                    public const string ACTION_KEY = "action";
                    /// <summary>
                    /// Seven distinct strings; the VERIFY_ members map to values spelled out as
                    /// "VerificationPass", "VerificationFail" and "VerificationError", while
                    /// VERIFYING is "Verifying".
                    /// </summary>
                    public class PurchaseActionValues
                    {
                        public const string START = "Start";
                        public const string FINISHED = "Finished";
                        public const string CANCELLED = "Cancelled";
                        public const string VERIFYING = "Verifying";
                        public const string VERIFY_PASS = "VerificationPass";
                        public const string VERIFY_FAIL = "VerificationFail";
                        public const string VERIFY_ERROR = "VerificationError";
                    }
                }

                /// <summary>
                /// Four keys; RESULT_KEY is paired with the three strings in ResultValues below.
                /// </summary>
                public class LevelMonitor
                {
                    public const string EVENT_NAME = "level_monitor";
                    public const string LEVEL_KEY = "level";
                    public const string BALLS_KEY = "balls";
                    public const string SCORE_KEY = "score";
                    public const string RESULT_KEY = "result";

                    public class ResultValues
                    {
                        public const string WIN = "Win";
                        public const string LOSE = "Lose";
                        public const string LEVEL_UP = "LevelUp";
                    }
                }

                /// <summary>
                /// EVENT_NAME is "character", not "theme", so search by the string value when
                /// tracing where it is logged.
                /// </summary>
                public class Theme
                {
                    public const string EVENT_NAME = "character";
                    public const string NAME_KEY = "name";
                }

                /// <summary>
                /// Shares the SOURCE_KEY and QUANTITY_KEY strings with Currency; the two pairs of
                /// event names differ only in their boost_ or currency_ prefix.
                /// </summary>
                public class Boost
                {
                    public const string ADDED_EVENT_NAME = "boost_added";
                    public const string SPEND_EVENT_NAME = "boost_spend";
                    public const string BOOST_KEY = "level";
                    public const string SOURCE_KEY = "source";
                    public const string QUANTITY_KEY = "quantity";
                }

                public class Currency
                {
                    public const string ADDED_EVENT_NAME = "currency_added";
                    public const string SPEND_EVENT_NAME = "currency_spend";
                    public const string SOURCE_KEY = "source";
                    public const string QUANTITY_KEY = "quantity";
                }

                /// <summary>
                /// PLATFORM_KEY is paired with PlatformValues, whose five strings match
                /// Analytics.Login member for member.
                /// </summary>
                public class Login
                {
                    public const string EVENT_NAME = "login";
                    public const string PLATFORM_KEY = "platform";
                    public class PlatformValues
                    {
                        public const string DEFAULT = "Default";
                        public const string FACEBOOK = "Facebook";
                        public const string TWITTER = "Twitter";
                        public const string GAME_CENTER = "GameCenter";
                        public const string GOOGLE = "Google";
                    }
                }

                /// <summary>
                /// Uses the same three key strings as Lambda; only EVENT_NAME tells the two events
                /// apart.
                /// </summary>
                public class CloudAPI
                {
                    public const string EVENT_NAME = "cloud_api";
                    public const string PATH_KEY = "path";
                    public const string ERROR_KEY = "error";
                    public const string REQUEST_KEY = "request";
                }

                public class Lambda
                {
                    public const string EVENT_NAME = "lambda";
                    public const string PATH_KEY = "path";
                    public const string ERROR_KEY = "error";
                    public const string REQUEST_KEY = "request";
                }

                /// <summary>
                /// Seven keys for one device snapshot: screen width, height and aspect ratio, plus
                /// system language, operating system and device model, name and type.
                /// </summary>
                public class SystemInfo
                {
                    public const string EVENT_NAME = "system_info";
                    public const string WIDTH_KEY = "width";
                    public const string HEIGHT_KEY = "height";
                    public const string ASPECT_RATIO_KEY = "aspect_ratio";
                    public const string SYSTEM_LANGUAGE_KEY = "system_language";
                    public const string OPERATING_SYSTEM_KEY = "operating_system";
                    public const string DEVICE_MODEL_KEY = "device_model";
                    public const string DEVICE_NAME_KEY = "device_name";
                    public const string DEVICE_TYPE_KEY = "device_type";
                }

                /// <summary>
                /// EVENT_NAME is the plural "errors"; the four keys parallel what HandleLog in
                /// WelrinorGoogleAnalytics puts on an exception hit: log type, message, stack trace
                /// and scene.
                /// </summary>
                public class UnityErrors
                {
                    public const string EVENT_NAME = "errors";
                    public const string LOG_TYPE_KEY = "log_type";
                    public const string ERROR_KEY = "error";
                    public const string STACK_TRACE_KEY = "stack_trace";
                    public const string SCREEN_KEY = "screen";
                }

                /// <summary>
                /// Unlike the other event classes, its key constants drop the _KEY suffix: GIFT_ID
                /// and GIFT_MESSAGE.
                /// </summary>
                public class AdminGift
                {
                    public const string EVENT_NAME = "admin_gift";
                    public const string GIFT_ID = "gift_id";
                    public const string GIFT_MESSAGE = "gift_message";
                }
            }
        }

        /// <summary>
        /// These values stand apart from the Firebase group even where the strings are equal, so
        /// editing one group does not change the other.
        /// </summary>
        public class Analytics
        {
            /// <summary>
            /// Eleven source labels; MAP_AD_POPUP_SALE is MAP_AD_POPUP's value plus ".Sale" and is
            /// the only one containing a dot.
            /// </summary>
            public class PurchaseSource
            {
                public const string BUY_DIALOG = "BuyDialog";
                public const string IN_APP_BUTTON = "InAppButton";
                public const string MAP_AD_POPUP = "MapAdPopup";
                public const string MAP_AD_POPUP_SALE = "MapAdPopup.Sale";
                public const string LEVELUP_BUTTON = "LevelUpButton";
                public const string SHOP = "Shop";
                public const string CONTINUE = "Continue";
                public const string BOOST = "Boost";
                public const string LIFE = "Life";
                public const string SALE_BUTTON = "SaleButton";
                public const string SPIN_WHEEL = "SpinWheel";
            }

            public class Notifications
            {
                public const string CATEGORY = "Notifications";
            }

            /// <summary>
            /// ADD's value is "Added" while SPEND's is "Spend"; GEMS matches
            /// Firebase.VirtualCurrencyNames.GEMS.
            /// </summary>
            public class Currency
            {
                public const string GEMS = "Gems";
                public const string BOOST = "Boost";
                public const string ADD = "Added";
                public const string SPEND = "Spend";
            }

            public class Social
            {
                public const string SHARED = "Shared";
                public const string VIDEO = "Buy";
                public const string PHOTO = "Gifted";
                public const string GIFT = "Spend";
            }

            /// <summary>
            /// Slot numbers 1 to 10 with none repeated, but declaration order differs from numeric
            /// order near the end: LEVEL_CONFIG_VERSION = 10 comes before LEVEL_NUM = 8 and
            /// GEMS_COUNT = 9. SetCustomHitDimensions fills SESSION_COUNT as five digits,
            /// LEVEL_CONFIG_VERSION as three and LEVEL_NUM every time, and fills GAME_LANGUAGE and
            /// four id slots only when their source is non-empty.
            /// </summary>
            public class CustomDimensions
            {
                public const int ADVERTISTING_ID = 1;
                public const int DEVICE_ID = 2;
                public const int MOGAS_ID = 3;
                public const int GAME_SERVICE_ID = 4;
                public const int FB_ID = 5;
                public const int GAME_LANGUAGE = 6;
                public const int SESSION_COUNT = 7;
                public const int LEVEL_CONFIG_VERSION = 10;
                public const int LEVEL_NUM = 8;
                public const int GEMS_COUNT = 9;
            }

            /// <summary>
            /// Same five platform strings as Firebase.Events.Login.PlatformValues, plus a CATEGORY
            /// value.
            /// </summary>
            public class Login
            {
                public const string CATEGORY = "Login";
                public const string DEFAULT = "Default";
                public const string FACEBOOK = "Facebook";
                public const string TWITTER = "Twitter";
                public const string GAME_CENTER = "GameCenter";
                public const string GOOGLE = "Google";
            }

            /// <summary>
            /// CATEGORY "Button" equals Firebase.ViewedCategoryValues.BUTTON; RATE_ME is the only
            /// value here containing a space.
            /// </summary>
            public class Buttons
            {
                public const string CATEGORY = "Button";
                public const string RATE_ME = "Rate Me";
                public const string PLUS_ONE = "PlusOne";
                public const string FB_LOGIN = "FacebookLogin";
                public const string GUEST_LOGIN = "GuestLogin";
                public const string BUY_DIALOG = "BuyDialog";
                public const string THEME_CHARACTER_SELECTED = "ThemeCharacterSelected";
                public const string THEME_DRAGON_SELECTED = "ThemeDragonSelected";
                public const string CROSSPROMO = "WelrinorCrossPromo";
                public const string MAP_CROSSPROMO_BUTTON = "MapCrossPromo";
                public const string GAME_CROSSPROMO_BUTTON = "GameCrossPromo";
            }

            /// <summary>
            /// Besides ACTION, each value is "Map" followed by a ViewedNameValues string, e.g.
            /// QUEST's "Quest" becomes "MapQuest".
            /// </summary>
            public class MapButtons
            {
                public const string ACTION = "MapButtonClicked";
                public const string MAP_QUEST_BUTTON = "MapQuest";
                public const string MAP_THEME_BUTTON = "MapTheme";
                public const string MAP_WHATSNEXT_BUTTON = "MapWhatsNext";
                public const string MAP_ADDFRIEND_BUTTON = "MapAddFriend";
                public const string MAP_SPINWHEEL_BUTTON = "MapSpinWheel";
                public const string MAP_LOCALGIFT_BUTTON = "MapLocalGift";
                public const string MAP_INAPPPRODUCT_BUTTON = "MapInAppProduct";
                public const string MAP_SALE_BUTTON = "MapSale";
                public const string MAP_REWARDEDVIDEO_BUTTON = "MapRewardedVideo";
            }
        }
    }
}
