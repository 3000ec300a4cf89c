using System;
using System.Globalization;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Named timed events: each has a period in seconds and the UTC time at which it is next ready.
    /// Kept in PlayerPrefs, so waiting continues across restarts and while the app is closed.
    /// An event that was never registered has no time: IsReady answers what the caller says for it,
    /// GetReadyCount 0 and GetTimeRemaining zero.
    /// </summary>
    public class WelrinorEventManager : WelrinorSingleton<WelrinorEventManager>
    {
        private const string PP_PREFIX = "WelrinorEventManager.";

        private struct TimedEvent
        {
            public DateTime readyAt;
            public double periodSeconds;
        }

        private static DateTime Now
        {
            get { return UnbiasedTime.Instance.UtcNow(); }
        }

        /// <summary>
        /// Registers the event with its period, first ready firstSeconds from now. An event already
        /// registered (also in an earlier run) keeps its ready time and only takes the new period.
        /// </summary>
        public void RegisterEvent(string key, float firstSeconds, float periodSeconds)
        {
            TimedEvent timed;
            if (!TryLoad(key, out timed))
            {
                timed.readyAt = Now.AddSeconds(firstSeconds);
            }
            timed.periodSeconds = periodSeconds;
            Store(key, timed);
        }

        /// <summary>
        /// Sets the event's period and starts it from now: ready one period from now.
        /// </summary>
        public void ResetRegisterEvent(string key, float periodSeconds)
        {
            Store(key, new TimedEvent { readyAt = Now.AddSeconds(periodSeconds), periodSeconds = periodSeconds });
        }

        public void ResetRegisterEventHours(string key, float hours)
        {
            ResetRegisterEvent(key, hours * 3600f);
        }

        /// <summary>
        /// Starts the event from now with its own period: ready one period from now.
        /// </summary>
        public void ResetEvent(string key)
        {
            TimedEvent timed;
            if (!TryLoad(key, out timed))
            {
                WelrinorLog.Warn("ResetEvent of an event never registered: " + key);
                return;
            }
            timed.readyAt = Now.AddSeconds(timed.periodSeconds);
            Store(key, timed);
        }

        /// <summary>
        /// Makes the event ready now. An event never registered is registered with no period.
        /// </summary>
        public void NowEvent(string key)
        {
            TimedEvent timed;
            TryLoad(key, out timed);
            timed.readyAt = Now;
            Store(key, timed);
        }

        /// <summary>
        /// Whether the event's time has come; readyIfNotRegistered for an event never registered.
        /// Asking changes nothing: the caller resets the event when it acts on it.
        /// </summary>
        public bool IsReady(string key, bool readyIfNotRegistered = true)
        {
            TimedEvent timed;
            if (!TryLoad(key, out timed))
            {
                return readyIfNotRegistered;
            }
            return Now >= timed.readyAt;
        }

        /// <summary>
        /// How many periods have come due (1 at the ready time, 2 one period later ...) and claims
        /// them: the event's next ready time moves that many periods on, keeping the part of a period
        /// already waited. 0 when not ready yet or never registered.
        /// </summary>
        public int GetReadyCount(string key)
        {
            TimedEvent timed;
            if (!TryLoad(key, out timed) || Now < timed.readyAt)
            {
                return 0;
            }
            if (timed.periodSeconds <= 0)
            {
                timed.readyAt = DateTime.MaxValue;
                Store(key, timed);
                return 1;
            }
            int count = 1 + (int)Math.Min(int.MaxValue - 1, Math.Floor((Now - timed.readyAt).TotalSeconds / timed.periodSeconds));
            timed.readyAt = timed.readyAt.AddSeconds(count * timed.periodSeconds);
            Store(key, timed);
            return count;
        }

        /// <summary>
        /// Time left until the event is ready; zero once ready or when never registered.
        /// </summary>
        public TimeSpan GetTimeRemaining(string key)
        {
            TimedEvent timed;
            if (!TryLoad(key, out timed) || Now >= timed.readyAt)
            {
                return TimeSpan.Zero;
            }
            return timed.readyAt - Now;
        }

        protected override void Save()
        {
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Saved as "readyAt ticks (UTC);period seconds".
        /// </summary>
        private static bool TryLoad(string key, out TimedEvent timed)
        {
            timed = new TimedEvent();
            string[] parts = PlayerPrefs.GetString(PP_PREFIX + key, string.Empty).Split(';');
            long ticks;
            double period;
            if (parts.Length != 2
                || !long.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out period)
                || ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks)
            {
                return false;
            }
            timed.readyAt = new DateTime(ticks, DateTimeKind.Utc);
            timed.periodSeconds = period;
            return true;
        }

        private static void Store(string key, TimedEvent timed)
        {
            PlayerPrefs.SetString(PP_PREFIX + key, timed.readyAt.Ticks.ToString(CultureInfo.InvariantCulture) + ";"
                + timed.periodSeconds.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
