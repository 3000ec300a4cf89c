/*
 * Sends hits through the SA.Analytics.Google Manager and stamps most of them with session, level,
 * config version, language and id custom dimensions. Initialize sets BlockAll from a fresh-user
 * check and clears cached configs when the app version changed. It then restarts WaitForAdvId,
 * which settles the user id, submits device info once per client ID and can wait ten more seconds.
 * The coroutine ends in SendCampaignData, where BlockAll is cleared. BlockAll gates only
 * Send(string), since the event, transaction, item and exception builders call Manager.Client.Send
 * directly. Start hooks Unity's log callback so that errors and exceptions also become exception
 * hits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welrinor.Mogas;
using Welrinor.Mogas.API;
using SA.Analytics.Google;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Welrinor
{
    public class WelrinorGoogleAnalytics : WelrinorSingleton<WelrinorGoogleAnalytics>
    {
        /// <summary>
        /// Static shorthand for Instance, so Client and Instance are the same object.
        /// </summary>
        public static WelrinorGoogleAnalytics Client
        {
            get { return WelrinorGoogleAnalytics.Instance; }
        }

        /// <summary>
        /// PlayerPrefs key for the saved user id; once it exists, WaitForAdvId reuses it and skips
        /// the advertising-id wait on later launches.
        /// </summary>
        private const string PP_KEY_USER_ID = "AnalyticsUserId";
        /// <summary>
        /// PlayerPrefs key holding the Manager ClientID for which SubmitOneTimeSystemInfo last ran;
        /// a differing ClientID makes it run again.
        /// </summary>
        private const string PP_KEY_CLIENT_ID = "WelrinorGoogleAnalytics.PP_KEY_LAST_SAVED_CLIENT_ID";
        /// <summary>
        /// PlayerPrefs key for the last recorded app version; a missing entry reads as "0", so a
        /// first launch counts as an update unless the version itself is "0".
        /// </summary>
        private const string AppVersionKey = "Version";
        /// <summary>
        /// While true, Send(string) queues instead of sending; Initialize sets it from the
        /// fresh-user check and SendCampaignData clears it.
        /// </summary>
        public bool BlockAll;

        /// <summary>
        /// Stays empty until SaveUserId receives a non-empty id.
        /// </summary>
        public string UserId { get; private set; }
        /// <summary>
        /// Handle to the running WaitForAdvId, kept so a repeated Initialize stops the old wait
        /// before starting another.
        /// </summary>
        private Coroutine advIdWait;

        /// <summary>
        /// Strings held back while BlockAll is set; drained by the first Send(string) after it
        /// clears, not by SendCampaignData itself.
        /// </summary>
        private Queue<string> blockedQueue = new Queue<string>();

        /// <summary>
        /// Removing before adding leaves exactly one subscription even if HandleLog was already
        /// attached; removing a handler that is not attached does nothing.
        /// </summary>
        private void Start()
        {
            Application.logMessageReceived -= HandleLog;
            Application.logMessageReceived += HandleLog;
        }

        /// <summary>
        /// Detaches from the static log event so it no longer calls into this destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            Application.logMessageReceived -= HandleLog;
        }

        /// <summary>
        /// BlockAll is set before the coroutine starts so strings sent during the wait are queued,
        /// and UserId is reset to empty until WaitForAdvId saves one; calling this again restarts
        /// the whole sequence.
        /// </summary>
        public void Initialize()
        {
            BlockAll = LocalAnalytics.Instance.IsNewFreshUser(100f);
            UserId = string.Empty;
            UpdateGAVersionAndName();
            if (advIdWait != null)
            {
                StopCoroutine(advIdWait);
            }
            advIdWait = StartCoroutine(WaitForAdvId());
        }

        /// <summary>
        /// Runs the base logic first, then repeats the full Initialize sequence unless
        /// LocalAnalytics reports a continued session.
        /// </summary>
        protected override void RefreshPause()
        {
            base.RefreshPause();
            if (!LocalAnalytics.Instance.IsContinuedSession)
            {
                Initialize();
            }
        }

        /// <summary>
        /// A stored user id wins. Otherwise it polls once per frame until HasAdvId or until wait
        /// seconds of real time pass (7 by default): an id ready at 2.5 s ends the loop then, one
        /// that never arrives ends it at 7 s. GetIdentifier is read either way, and an empty result
        /// only logs in SaveUserId. Real time is used, so a timeScale of 0 does not stretch the
        /// wait.
        /// </summary>
        private IEnumerator WaitForAdvId(float wait = 7f)
        {
            if (PlayerPrefs.HasKey(PP_KEY_USER_ID))
            {
                SaveUserId(PlayerPrefs.GetString(PP_KEY_USER_ID));
            }
            else
            {
                float start = Time.realtimeSinceStartup;
                while (!WelrinorIdentifiers.Instance.HasAdvId && Time.realtimeSinceStartup - start < wait)
                {
                    yield return null;
                }
                SaveUserId(WelrinorIdentifiers.Instance.GetIdentifier());
            }

            // With BlockAll still set, campaign data goes out ten seconds later than for other
            // users, and Send(string) keeps queuing until then.
            if (BlockAll)
            {
                yield return new WaitForSeconds(10);
            }
            SendCampaignData();
        }

        /// <summary>
        /// On a non-empty id it updates the property, the Manager and PlayerPrefs, then submits
        /// system info; on null or empty it only logs, leaving UserId and PlayerPrefs as they were
        /// and skipping the system info.
        /// </summary>
        private void SaveUserId(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                UserId = id;
                Manager.Client.SetUserId(id);
                PlayerPrefs.SetString(PP_KEY_USER_ID, id);
                SubmitOneTimeSystemInfo();
            }
            else
            {
                WelrinorLog.Error("User id is null");
            }
        }

        /// <summary>
        /// Once unblocked, the new string goes out before the backlog: with A and B queued, Send(C)
        /// transmits C, A, B.
        /// </summary>
        public void Send(string stringData)
        {
            if (BlockAll)
            {
                blockedQueue.Enqueue(stringData);
            }
            else
            {
                Manager.Send(stringData);
                while (blockedQueue.Count > 0)
                {
                    Manager.Send(blockedQueue.Dequeue());
                }
            }
        }

        /// <summary>
        /// Source priority is AppsFlyerTrackerCallbacks, then the last fetched Mogas device, then
        /// Manager's own values. The first provider with a non-empty source also supplies name and
        /// medium, and later providers are not consulted. If none has a source, the screen-view hit
        /// is sent without campaign fields.
        /// </summary>
        public void SendCampaignData()
        {
            Manager.Client.CreateScreenViewHit(true);
            if (WelrinorSingleton<AppsFlyerTrackerCallbacks>.HasInstance && SetCampaignSource(WelrinorSingleton<AppsFlyerTrackerCallbacks>.Instance.CampaignSource))
            {
                SetCampaignName(WelrinorSingleton<AppsFlyerTrackerCallbacks>.Instance.CampaignName);
                SetCampaignMedium(WelrinorSingleton<AppsFlyerTrackerCallbacks>.Instance.FromAppName);
            }
            else if (MogasAPIUserDeviceManager.HasInstance && MogasAPIUserDeviceManager.Instance.lastFetchDevice != null && SetCampaignSource(MogasAPIUserDeviceManager.Instance.lastFetchDevice.CBCampSource))
            {
                SetCampaignName(MogasAPIUserDeviceManager.Instance.lastFetchDevice.CBCampName);
                SetCampaignMedium(MogasAPIUserDeviceManager.Instance.lastFetchDevice.CBFromAppName);
            }
            else if (SetCampaignSource(Manager.Instance.CampaignSource))
            {
                SetCampaignName(Manager.Instance.CampaignName);
                SetCampaignMedium(Manager.Instance.CampaignContent);
            }
            // BlockAll is cleared before the send, but the queue is left untouched here.
            BlockAll = false;
            Manager.Client.Send();
        }

        /// <summary>
        /// The bool drives the priority chain in SendCampaignData: a null or empty source returns
        /// false and moves on to the next provider.
        /// </summary>
        private bool SetCampaignSource(string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                Manager.Client.SetCampaignSource(source);
                return true;
            }
            return false;
        }

        private void SetCampaignName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                Manager.Client.SetCampaignName(name);
            }
        }

        private void SetCampaignMedium(string medium)
        {
            if (!string.IsNullOrEmpty(medium))
            {
                Manager.Client.SetCampaignMedium(medium);
            }
        }

        public void SetGAVersionEditor()
        {
        }

        /// <summary>
        /// The stored version is overwritten before AppUpdated runs: a stored "A" and a current "B"
        /// trigger it once, and the next launch finds "B" stored and does nothing.
        /// </summary>
        private void UpdateGAVersionAndName()
        {
            SetGAVersionEditor();

            var prevAppVersion = PlayerPrefs.GetString(AppVersionKey, "0");
            var currentAppVersion = UniRate.Instance.applicationVersion;

            if (currentAppVersion != prevAppVersion)
            {
                PlayerPrefs.SetString(AppVersionKey, currentAppVersion);
                AppUpdated(prevAppVersion, currentAppVersion);
            }
        }

        /// <summary>
        /// Only clears caches; nothing is re-downloaded here because reDownloadNow is passed as
        /// false.
        /// </summary>
        private void AppUpdated(string prevVersion, string currentVersion)
        {
            WelrinorLog.Warn("App Updated from : " + prevVersion + " to " + currentVersion);
            DeleteCache(false);
        }

        /// <summary>
        /// Clears the level config cache, raises the named event and removes the ObscuredPrefs key;
        /// with reDownloadNow it also requests fresh levels and user data at once.
        /// </summary>
        public void DeleteCache(bool reDownloadNow = false)
        {
            WelrinorLog.Warn("--- Delete Cache configs. ReDownloadNow: " + reDownloadNow);
            LevelsConfigDownloader.Instance.DeleteCache();
            WelrinorEventManager.Instance.NowEvent("MogasAPIDeviceManager.EVENT_LAST_FETCH_GAME");
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteKey("MogasAPIDeviceManager.PP_KEY_LAST_GAME");
            if (reDownloadNow)
            {
                LevelsConfigDownloader.Instance.DownloadNow();
                MogasAPIUserDeviceManager.Instance.GetUserNow();
            }
        }

        /// <summary>
        /// Runs when no ClientID is stored or the stored one differs from Manager's. The ID is
        /// stored last, so if an exception stops the method earlier, the next call tries again;
        /// once the IDs match, later calls do nothing.
        /// </summary>
        public void SubmitOneTimeSystemInfo()
        {
            if (!PlayerPrefs.HasKey(PP_KEY_CLIENT_ID) ||
                Manager.Client.ClientID != PlayerPrefs.GetString(PP_KEY_CLIENT_ID))
            {
                // This one event hit carries the resolution, viewport and language set here
                // together with the fields SendEventHit adds below.
                Manager.Client.CreateHit(HitType.EVENT);
                Manager.Client.SetScreenResolution(Screen.currentResolution.width, Screen.currentResolution.height);
                Manager.Client.SetViewportSize(Screen.width, Screen.height);
                Manager.Client.SetUserLanguage(Application.systemLanguage.ToString());
                string dimension = string.Format("Model={0}, Name={1},Type={2}, OS={3}, Processor={4}, Graphics={5}, Screen={6}, Language={7}"
                    , SystemInfo.deviceModel
                    , SystemInfo.deviceName
                    , SystemInfo.deviceType.ToString()
                    , SystemInfo.operatingSystem
                    , SystemInfo.processorCount
                    , SystemInfo.graphicsDeviceVersion
                    , Screen.currentResolution.ToString()
                    , Application.systemLanguage.ToString()
                );
                // useExistingHit true tells SendEventHit to skip CreateHit and fill the hit
                // already started above.
                SendEventHit("SystemInfo", "Device", dimension, -1, default(string), default(string), default(string), true);
                WelrinorFirebaseAnalytics.SendSystemInfo();
                GoalManager.Instance.GameOpened();
                PlayerPrefs.SetString(PP_KEY_CLIENT_ID, Manager.Client.ClientID);
            }
        }

        /// <summary>
        /// A val of -1 means no value, so -1 itself can never be sent. Label, title and path go
        /// through TruncateMaxLength with limits 300, 1000 and 1500. A docPath such as "levels/3"
        /// becomes "/levels/3" before its limit applies, so the added slash counts toward it.
        /// </summary>
        public void SendEventHit(string category, string action, string label = "", int val = -1, string docTitle = null, string docPath = null, string screenName = null, bool useExistingHit = false)
        {
            if (!useExistingHit)
            {
                Manager.Client.CreateHit(HitType.EVENT);
            }
            // Dimensions go on first, so an explicit screenName is applied after the
            // LastScreenName that SetCustomHitDimensions sets.
            SetCustomHitDimensions();
            if (!string.IsNullOrEmpty(screenName))
            {
                Manager.Client.SetScreenName(screenName, false);
            }
            Manager.Client.SetEventCategory(category);
            Manager.Client.SetEventAction(action);
            if (!string.IsNullOrEmpty(label))
            {
                Manager.Client.SetEventLabel(label.TruncateMaxLength(300));
            }
            if (val != -1)
            {
                Manager.Client.SetEventValue(val);
            }
            if (!string.IsNullOrEmpty(docTitle))
            {
                Manager.Client.SetDocumentTitle(docTitle.TruncateMaxLength(1000));
            }
            if (!string.IsNullOrEmpty(docPath))
            {
                if (!docPath.StartsWith("/"))
                {
                    docPath = "/" + docPath;
                }
                Manager.Client.SetDocumentPath(docPath.TruncateMaxLength(1500));
            }
            Manager.Client.Send();
        }

        /// <summary>
        /// In beta builds revenue becomes 0, and a zero revenue, shipping or tax is left off the
        /// hit, so beta transactions carry no revenue field at all.
        /// </summary>
        public void SendTransactionHit(string id, string affiliation = "", string currencyCode = "", float revenue = 0, float shipping = 0, float tax = 0)
        {
            if (AppInfoReader.Instance.IsBetaVersion())
                revenue = 0;
            Manager.Client.CreateHit(HitType.TRANSACTION);
            SetCustomHitDimensions();
            Manager.Client.SetTransactionID(id);
            if (!string.IsNullOrEmpty(affiliation))
            {
                Manager.Client.SetTransactionAffiliation(affiliation);
            }
            if (!string.IsNullOrEmpty(currencyCode))
            {
                Manager.Client.SetCurrencyCode(currencyCode);
            }
            if (revenue != 0)
            {
                Manager.Client.SetTransactionRevenue(revenue);
            }
            if (shipping != 0)
            {
                Manager.Client.SetTransactionShipping(shipping);
            }
            if (tax != 0)
            {
                Manager.Client.SetTransactionTax(tax);
            }
            Manager.Client.Send();
        }

        /// <summary>
        /// Unlike SendTransactionHit, price and quantity are always set, so a beta build sends them
        /// as 0 rather than omitting them.
        /// </summary>
        public void SendItemHit(string transactionId, string name, string SKU, float price, int quantity = 1, string category = "", string currencyCode = "")
        {
            if (AppInfoReader.Instance.IsBetaVersion())
            {
                price = 0;
                quantity = 0;
            }
                
            Manager.Client.CreateHit(HitType.ITEM);
            SetCustomHitDimensions();
            Manager.Client.SetTransactionID(transactionId);
            Manager.Client.SetItemName(name);
            Manager.Client.SetItemCode(SKU);
            Manager.Client.SetItemPrice(price);
            Manager.Client.SetItemQuantity(quantity);
            if (!string.IsNullOrEmpty(category))
            {
                Manager.Client.SetItemCategory(category);
            }
            if (!string.IsNullOrEmpty(currencyCode))
            {
                Manager.Client.SetCurrencyCode(currencyCode);
            }
            Manager.Client.Send();
        }

        /// <summary>
        /// Sends a screen-view hit carrying the current custom dimensions.
        /// </summary>
        public void SendCustomDimensions()
        {
            Manager.Client.CreateScreenViewHit(true);
            SetCustomHitDimensions();
            Manager.Client.Send();
        }

        /// <summary>
        /// SendEventHit, SendTransactionHit, SendItemHit and SendCustomDimensions call this after
        /// starting their hit; exception hits and the campaign hit do not. ToString("D5") pads to
        /// at least five digits, so session 42 becomes "00042" and 123456 stays whole, and "D3"
        /// turns config version 7 into "007".
        /// </summary>
        public void SetCustomHitDimensions()
        {
            if (!string.IsNullOrEmpty(Manager.Client.LastScreenName))
            {
                Manager.Client.SetScreenName(Manager.Client.LastScreenName, false);
            }
            Manager.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.SESSION_COUNT, LocalAnalytics.Instance.GetAppSessionCount().ToString("D5"));
            Manager.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.LEVEL_NUM, GetCurrentOrMaxLevel().ToLevelString());
            Manager.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.LEVEL_CONFIG_VERSION, LevelsConfigDownloader.Instance.levelConfigVersion.ToString("D3"));

            if (!string.IsNullOrEmpty(TextStrings.Instance.LanguageValue))
            {
                Manager.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.GAME_LANGUAGE, TextStrings.Instance.LanguageValue);
            }
            if (!string.IsNullOrEmpty(WelrinorIdentifiers.Instance.WelrinorAdvertiserId))
            {
                Manager.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.ADVERTISTING_ID, WelrinorIdentifiers.Instance.WelrinorAdvertiserId);
            }
            if (!string.IsNullOrEmpty(WelrinorIdentifiers.Instance.DeviceId))
            {
                Manager.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.DEVICE_ID, WelrinorIdentifiers.Instance.DeviceId);
            }
            if (!string.IsNullOrEmpty(Mogas.Mogas.Instance.UserId))
            {
                Manager.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.MOGAS_ID, Mogas.Mogas.Instance.UserId);
            }
            // The game-service id needs the manager, its Player and a non-empty PlayerId, checked
            // in that order so each access is guarded by the one before.
            if (Singleton<UM_GameServiceManager>.HasInstance &&
                Singleton<UM_GameServiceManager>.Instance.Player != null &&
                !string.IsNullOrEmpty(Singleton<UM_GameServiceManager>.Instance.Player.PlayerId))
            {
                Manager.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.GAME_SERVICE_ID, Singleton<UM_GameServiceManager>.Instance.Player.PlayerId);
            }
            if (Mogas.Mogas.HasInstance && !string.IsNullOrEmpty(Mogas.Mogas.Instance.UserId))
            {
                Manager.Client.SetCustomDimension(Constants.Analytics.CustomDimensions.MOGAS_ID, Mogas.Mogas.Instance.UserId);
            }
        }

        public int GetMaxLevel()
        {
            return UnlockManager.Instance.MaxLevelUnlocked;
        }

        /// <summary>
        /// A current level above 0 wins, otherwise the highest unlocked level is used: current 0
        /// with max 12 reports 12, while current 5 reports 5.
        /// </summary>
        public int GetCurrentOrMaxLevel()
        {
            return GlobalData.GetCurrentLevel() > 0 ? GlobalData.GetCurrentLevel() : UnlockManager.Instance.MaxLevelUnlocked;
        }

        /// <summary>
        /// Empty messages and those starting with the listed prefixes are dropped by HandleLog
        /// instead of being reported.
        /// </summary>
        private bool IsInvalidLogError(string logString)
        {
            return string.IsNullOrEmpty(logString) ||
                logString.StartsWith("Coroutine couldn't be started because the the game object") ||
                logString.StartsWith("[EGL]") ||
                logString.StartsWith("EGL");
        }

        /// <summary>
        /// When Unity supplies a blank trace, it falls back through three other stack sources;
        /// these are captured inside this handler, so they describe the call chain through the log
        /// callback. The result is capped at 2000 characters, so a 3500-character trace keeps its
        /// first 2000.
        /// </summary>
        private string ValidateStackTrace(string stackTrace)
        {
            stackTrace = stackTrace.Trim();
            if (string.IsNullOrEmpty(stackTrace))
            {
                stackTrace = StackTraceUtility.ExtractStackTrace();
            }
            if (string.IsNullOrEmpty(stackTrace))
            {
                stackTrace = new System.Diagnostics.StackTrace().ToString();
            }
            if (string.IsNullOrEmpty(stackTrace))
            {
                stackTrace = System.Environment.StackTrace;
            }
            if (stackTrace.Length > 2000)
            {
                stackTrace = stackTrace.Substring(0, 2000);
            }
            return stackTrace;
        }

        /// <summary>
        /// Only Error and Exception go further, and nothing is sent when unreachable, when Manager
        /// has no client, or when the message is filtered. Each accepted log goes to
        /// WelrinorFirebaseAnalytics.SendErrorHit first, then becomes an exception hit flagged
        /// fatal only for LogType.Exception, with the trace as document title.
        /// </summary>
        private void HandleLog(string logString, string stackTrace, LogType type)
        {
            if (type == LogType.Error || type == LogType.Exception)
            {
                if (!WelrinorReachability.Instance.IsReachable || Manager.Client == null || IsInvalidLogError(logString))
                    return;
                stackTrace = ValidateStackTrace(stackTrace);
                WelrinorFirebaseAnalytics.SendErrorHit(logString, stackTrace, type);
                Manager.Client.CreateHit(HitType.EXCEPTION);
                Manager.Client.SetExceptionDescription(logString);
                Manager.Client.SetScreenName(SceneManager.GetActiveScene().name, true);
                Manager.Client.SetDocumentTitle(stackTrace);
                Manager.Client.SetIsFatalException(type == LogType.Exception);
                Manager.Client.Send();
            }
        }
    }
}
