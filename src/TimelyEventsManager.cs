/*
 * Tracks timed bonus events, each of which becomes available again a fixed number of seconds after
 * it is claimed. A lazily built array holds one BonusEventState per BonusEvents value, indexed by
 * the enum's integer value, and each state loads its next time from ObscuredPrefs when built.
 * CheckVisibility compares that time with UnbiasedTime's clock, and ResetTime pushes it forward by
 * the event's delay and saves it under the event's key.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class TimelyEventsManager
{
    /// <summary>
    /// Values double as indexes into the state array, so their order must match the order of
    /// entries in Initilize.
    /// </summary>
    public enum BonusEvents
    {
        None,
        Life,        
    }

    /// <summary>
    /// Player pref keys
    /// </summary>
    public class PlayerPrefsKeys
    {
        public const string LIFE_KEY = "LIFE_KEY";        
    }

    /// <summary>
    /// Refresh times
    /// </summary>
    public class RefreshTime
    {
        /// <summary>
        /// In seconds: claiming Life at time T hides it until T plus 1000 seconds, about 16.7
        /// minutes.
        /// </summary>
        public const float LIFE_TIME = 1000f;        
    }

    public class BonusEventState
    {
        public BonusEvents eventName;
        public ObscuredInt numCoins;
        public DateTime nextTime;
        public string key;
        public float refreshDelayInSeconds;

        public BonusEventState(BonusEvents eventName, ObscuredInt numCoins, string key, float refreshDelayInSeconds)
        {
            this.eventName = eventName;
            this.numCoins = numCoins;

            this.key = key;
            // With no saved value the default is the current time, so a never-claimed event starts
            // out visible.
            this.nextTime = DateTime.Parse(ObscuredPrefs.GetString(key, UnbiasedTime.Instance.Now().ToString()));
            this.refreshDelayInSeconds = refreshDelayInSeconds;
        }
    }

    static BonusEventState[] bonusEventInfo = null;


    public static BonusEventState[] BonusEventInfo
    {
        get
        {
            if (bonusEventInfo == null)
            {
                Initilize();
            }
            return bonusEventInfo;
        }
    }

    static public void Initilize()
    {
        bonusEventInfo = new BonusEventState[] {
            new BonusEventState(BonusEvents.None, 0, null, 0),
            new BonusEventState(BonusEvents.Life, 1, PlayerPrefsKeys.LIFE_KEY, RefreshTime.LIFE_TIME), 
        };
    }

    /// <summary>
    /// Get the time remains to show the button again
    /// </summary>
    public static DateTime GetNextFireTime(BonusEvents bonusEventValue)
    {
        BonusEventState bes = BonusEventInfo[(int)bonusEventValue];
        return bes.nextTime;
    }

    /// <summary>
    /// Check if button visibility
    /// </summary>
    public static bool CheckVisibility(BonusEvents bonusEventValue)
    {
        BonusEventState bes = BonusEventInfo[(int)bonusEventValue];

        if (bonusEventValue != BonusEvents.None && bes.nextTime > UnbiasedTime.Instance.Now())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reset the time to receive the gift.
    /// </summary>
    public static void ResetTime(TimelyEventsManager.BonusEvents eventName)
    {
        ResetTime((int)eventName);
    }

    public static void ResetTime(int index)
    {
        // Reads the field rather than the property, so the array must already be built before this
        // is called.
        bonusEventInfo[index].nextTime = UnbiasedTime.Instance.Now().AddSeconds(bonusEventInfo[index].refreshDelayInSeconds);

        if (bonusEventInfo[index].key != null)
        {
            ObscuredPrefs.SetString(bonusEventInfo[index].key, bonusEventInfo[index].nextTime.ToString());
        }

    }


}
