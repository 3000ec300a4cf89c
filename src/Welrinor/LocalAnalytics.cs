using System;
using System.Globalization;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The player's own history on this install, kept in PlayerPrefs: when the app was first
    /// opened, how many sessions there have been and how many dollars were paid in purchases.
    /// A session starts when the app starts, and again when it comes back after more than
    /// NEW_SESSION_AFTER_MINUTES in the background; a shorter pause continues the session.
    /// </summary>
    public class LocalAnalytics : WelrinorSingleton<LocalAnalytics>
    {
        /// <summary>
        /// Time in the background after which a resume counts as a new session.
        /// </summary>
        public const int NEW_SESSION_AFTER_MINUTES = 30;

        private const string PP_KEY_FIRST_OPEN = "LocalAnalytics.FirstOpenUtc";
        private const string PP_KEY_SESSION_COUNT = "LocalAnalytics.SessionCount";
        private const string PP_KEY_DOLLARS = "LocalAnalytics.DollarsInAppPurchase";
        private const string PP_KEY_PLAY_SECONDS = "LocalAnalytics.TotalPlaySeconds";

        /// <summary>
        /// When the app went to the background; null while it is in the foreground. The resume
        /// is judged at the first of RefreshPause or a read of IsContinuedSession, so the other
        /// managers' RefreshPause see the answer whatever order the pause message reaches them.
        /// </summary>
        private DateTime? pausedAtUtc;

        private bool continuedSession;

        /// <summary>
        /// Time in the foreground: this session's until the last pause, and when the app last came
        /// to the foreground.
        /// </summary>
        private double sessionSeconds;
        private DateTime foregroundSinceUtc;

        /// <summary>
        /// False in a session that started at app start or after a long pause; true after the app
        /// came back from a pause shorter than NEW_SESSION_AFTER_MINUTES.
        /// </summary>
        public bool IsContinuedSession
        {
            get
            {
                ResolveResume();
                return continuedSession;
            }
        }

        private new void Awake()
        {
            base.Awake();
            if (IsMe())
            {
                StartSession();
            }
        }

        /// <summary>
        /// Number of sessions on this install, the current one included.
        /// </summary>
        public int GetAppSessionCount()
        {
            ResolveResume();
            return PlayerPrefs.GetInt(PP_KEY_SESSION_COUNT, 0);
        }

        /// <summary>
        /// Seconds this session has spent in the foreground.
        /// </summary>
        public float GetSessionPlayTimeInSeconds()
        {
            ResolveResume();
            return (float)(sessionSeconds + GetForegroundSeconds());
        }

        /// <summary>
        /// Minutes spent in the foreground on this install, over all sessions.
        /// </summary>
        public float GetTotalTimePlayed()
        {
            ResolveResume();
            return (float)((PlayerPrefs.GetFloat(PP_KEY_PLAY_SECONDS, 0f) + GetForegroundSeconds()) / 60);
        }

        /// <summary>
        /// True while the app was first opened on this install less than the given hours ago.
        /// </summary>
        public bool IsNewFreshUser(float hours)
        {
            return GetUtcNow().Subtract(GetFirstOpenUtc()).TotalHours < hours;
        }

        /// <summary>
        /// Whole dollars paid in purchases on this install, summed over all purchases.
        /// </summary>
        public long GetDollarsInAppPurchase()
        {
            long dollars;
            if (long.TryParse(PlayerPrefs.GetString(PP_KEY_DOLLARS, "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out dollars))
            {
                return dollars;
            }
            return 0;
        }

        /// <summary>
        /// Adds a paid purchase's dollars to the total and saves it at once. Zero or less is
        /// ignored.
        /// </summary>
        public void AddDollarsInAppPurchase(int dollars)
        {
            if (dollars <= 0)
            {
                WelrinorLog.Warn("LocalAnalytics: ignoring purchase of " + dollars + " dollars");
                return;
            }
            long total = GetDollarsInAppPurchase() + dollars;
            PlayerPrefs.SetString(PP_KEY_DOLLARS, total.ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
            WelrinorLog.Info("LocalAnalytics: dollars in app purchase " + total);
        }

        /// <summary>
        /// Counts one more play of the level.
        /// </summary>
        public void ReportLevelPlay(int level)
        {
            string key = "LocalAnalytics.LevelPlays." + level;
            PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
        }

        protected override void Save()
        {
            base.Save();
            if (!pausedAtUtc.HasValue)
            {
                double seconds = GetForegroundSeconds();
                sessionSeconds += seconds;
                PlayerPrefs.SetFloat(PP_KEY_PLAY_SECONDS, (float)(PlayerPrefs.GetFloat(PP_KEY_PLAY_SECONDS, 0f) + seconds));
            }
            pausedAtUtc = GetUtcNow();
        }

        protected override void RefreshPause()
        {
            base.RefreshPause();
            ResolveResume();
        }

        private void ResolveResume()
        {
            if (!pausedAtUtc.HasValue)
            {
                return;
            }
            TimeSpan away = GetUtcNow().Subtract(pausedAtUtc.Value);
            pausedAtUtc = null;
            foregroundSinceUtc = GetUtcNow();
            if (away.TotalMinutes > NEW_SESSION_AFTER_MINUTES)
            {
                StartSession();
            }
            else
            {
                continuedSession = true;
                WelrinorLog.Dbg("LocalAnalytics: session continued after " + (int)away.TotalSeconds + " s away");
            }
        }

        private void StartSession()
        {
            continuedSession = false;
            sessionSeconds = 0;
            foregroundSinceUtc = GetUtcNow();
            if (!PlayerPrefs.HasKey(PP_KEY_FIRST_OPEN))
            {
                WelrinorPlayerPrefs.SetDate(PP_KEY_FIRST_OPEN, GetUtcNow());
            }
            int count = PlayerPrefs.GetInt(PP_KEY_SESSION_COUNT, 0) + 1;
            PlayerPrefs.SetInt(PP_KEY_SESSION_COUNT, count);
            WelrinorLog.Info("LocalAnalytics: session " + count + " started");
        }

        private double GetForegroundSeconds()
        {
            return pausedAtUtc.HasValue ? 0 : GetUtcNow().Subtract(foregroundSinceUtc).TotalSeconds;
        }

        private DateTime GetFirstOpenUtc()
        {
            return WelrinorPlayerPrefs.GetDate(PP_KEY_FIRST_OPEN, GetUtcNow());
        }

        private DateTime GetUtcNow()
        {
            return UnbiasedTime.Instance.UtcNow();
        }
    }
}
