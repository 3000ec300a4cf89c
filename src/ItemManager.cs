/*
 * Keeps the player's lives, gems and spins in static fields, persists them through ObscuredPrefs,
 * and runs the LifeChanged, GemsChanged or SpinsChanged callback from each save method. Initialize
 * must run first: it registers the life regeneration timer event, loads the cap and the three
 * counts, and sets hasGotInfo, without which SaveGems writes nothing. Every life change goes
 * through SaveLife, which also reschedules the "lives full" local notification using
 * GetTimeToFullLife. Infinite life is a UTC deadline measured with UnbiasedTime, and SpendLife
 * deducts nothing before it.
 */
using UnityEngine;
using System;
using Welrinor;
using Google2u;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.Common.Pattern;



public class ItemManager : WelrinorSingleton<ItemManager>
{
    /// <summary>
    /// Maximum number of lives, stored under PP_KEY_CAP_OF_LIFE; AddLife, FullLife and GetLife
    /// clamp Lifes to it.
    /// </summary>
    public static int CapOfLife = AppConfig.INITIAL_LIFE_CAP;

    /// <summary>
    /// SetInfinite never lets the infinite-life deadline sit more than this many hours after the
    /// current time.
    /// </summary>
    public const int MAX_INFINITE_LIFE_HOURS = 100;

    public static int Lifes;

    public static int Gems;

    public static int Spins;

    public const string EVENT_LIFE_TIMER = "ItemManager.EVENT_LIFE_TIMER";
    /// <summary>
    /// One life regenerates per timer period: 16 * 60 = 960 seconds.
    /// </summary>
    const float LIFE_TIMER_SEC = 16 * 60f;

    const string PP_KEY_CAP_OF_LIFE = "CapOfLife";
    const string PP_KEY_LIFES = "Lifes";
    const string PP_KEY_GEMS = "Gems";
    const string PP_KEY_SPINS = "Spins";

    /// <summary>
    /// Set only at the end of Initialize; until then SaveGems returns without writing.
    /// </summary>
    bool hasGotInfo = false;

    const string InfiniteLifeKey = "InfiniteLifeKey";
    /// <summary>
    /// UTC deadline for infinite life; at the DateTime.MinValue default, HasInfiniteLife is false.
    /// </summary>
    DateTime infiniteLifeTill = DateTime.MinValue;
    /// <summary>
    /// Local time at which lives were last projected to be full; SetLifeFullNotification compares
    /// the new estimate against it to avoid rescheduling a notification for nearly the same moment.
    /// </summary>
    DateTime lastFullTime = DateTime.MinValue;

    /// <summary>
    /// Starts as an empty delegate, so the save methods can invoke it with no subscribers and no
    /// null check.
    /// </summary>
    public static Action LifeChanged = () => { };

    public static Action GemsChanged = () => { };

    public static Action SpinsChanged = () => { };

    /// <summary>
    /// Id of the scheduled lives-full notification, kept so that the next schedule can cancel it
    /// first.
    /// </summary>
    int? lifeNotificationId;

    int? spinNotificationId;

    /// <summary>
    /// Current UTC time from UnbiasedTime, used for every infinite-life comparison.
    /// </summary>
    public DateTime UtcNow
    {
        get
        {
            return UnbiasedTime.Instance.UtcNow();
        }
    }

    /// <summary>
    /// The cap is read first because a fresh start sets Lifes to it. If any one of the three keys
    /// is missing, all three counts are reset (gems 0, spins 0, lives at the cap) before they are
    /// read back.
    /// </summary>
    public void Initialize()
    {
        WelrinorEventManager.Instance.RegisterEvent(EVENT_LIFE_TIMER, 0, LIFE_TIMER_SEC);

        CapOfLife = ObscuredPrefs.GetInt(PP_KEY_CAP_OF_LIFE, AppConfig.INITIAL_LIFE_CAP);

        if (!ObscuredPrefs.HasKey(PP_KEY_GEMS) || !ObscuredPrefs.HasKey(PP_KEY_LIFES) || !ObscuredPrefs.HasKey(PP_KEY_SPINS))
        {
            Gems = 0;
            Spins = 0;
            Lifes = CapOfLife;
            SaveGems();
            SaveLife();
            SaveSpins();
        }

        Gems = ObscuredPrefs.GetInt(PP_KEY_GEMS);
        Lifes = ObscuredPrefs.GetInt(PP_KEY_LIFES);
        Spins = ObscuredPrefs.GetInt(PP_KEY_SPINS);
        infiniteLifeTill = WelrinorObscuredPrefs.GetDate(InfiniteLifeKey, DateTime.MinValue);
        hasGotInfo = true;
    }

    /// <summary>
    /// Adds only when the player has no spins: with Spins at 1, AddSpin(2) is rejected and Spins
    /// stays 1, while from 0 it becomes 2. The spin-wheel notification is rescheduled unless
    /// resetNotification is false.
    /// </summary>
    public void AddSpin(int count = 1, bool resetNotification = true)
    {
        WelrinorLog.Warn("Adding Spin: " + count);
        if (Spins > 0)
        {
            WelrinorLog.Warn(" Rejecting spin: I already have spin and you are adding again");
            return;
        }

        Spins += count;
        SaveSpins();
        BaseManager.Instance.CreatePlayAudioObject(BaseManager.GetInstance()
                                                                                .fullLife);


        if (resetNotification)
            ScheduleSpinWheelNotification();
    }

    /// <summary>
    /// Deducts only when enough spins exist; otherwise it logs an error and leaves Spins unchanged.
    /// </summary>
    public void SpendSpin(int count)
    {
        if (Spins >= count)
        {
            Spins -= count;
            SaveSpins();
        }
        else
        {
            WelrinorLog.Error("Cannot spend spins. Spending " + count + " spins out of " + Spins);
        }
    }

    /// <summary>
    /// Reports the addition to both analytics services, plays the coin sound, saves, reports the
    /// new total through ReportRich, then shows a toast 1.5 seconds later; setUseEstimatedTime
    /// makes the delay follow real time rather than scaled game time.
    /// </summary>
    public void AddGems(int count, ReasonLabel reasonLabel)
    {
        WelrinorLog.Warn("Adding Gems: " + count + " Reason: " + reasonLabel);

        WelrinorGoogleAnalytics.Client.SendEventHit(Constants.Analytics.Currency.GEMS, Constants.Analytics.Currency.ADD, reasonLabel.ToString(), count);
        WelrinorFirebaseAnalytics.SendCurrencyAddedHit(count, reasonLabel.ToString());
        Gems += count;
        BaseManager.Instance.CreatePlayAudioObject(BaseManager.GetInstance()
                                                                                .coinAdded);
        SaveGems();
        GameServiceManager.Instance.ReportRich(Gems);
        LeanTween.delayedCall(1.5f, () =>
        {
            WelrinorToast.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_GOLD, count), 2.5f);
        }).setUseEstimatedTime(true);
    }

    public bool TrySpendGems(int count, ReasonLabel reasonLabel)
    {
        return TrySpendGems(count, reasonLabel.ToString());
    }

    /// <summary>
    /// Succeeds only when Gems is at least count: it then reports the spend, subtracts, saves and
    /// returns true. Otherwise nothing changes, no analytics are sent, and it returns false.
    /// </summary>
    public bool TrySpendGems(int count, string reasonLabel)
    {
        if (Gems >= count)
        {
            WelrinorGoogleAnalytics.Client.SendEventHit(Constants.Analytics.Currency.GEMS, Constants.Analytics.Currency.SPEND, reasonLabel, count);
            WelrinorFirebaseAnalytics.SendCurrencySpendHit(count, reasonLabel);
            Gems -= count;
            SaveGems();

            return true;
        }
        else
            return false;
    }

    public bool HasInfiniteLife
    {
        get
        {
            return infiniteLifeTill > UtcNow;
        }
    }

    /// <summary>
    /// An expired deadline restarts from now and an active one is extended; the result is then
    /// capped at MAX_INFINITE_LIFE_HOURS from now. Example: 99 hours left plus 120 minutes gives
    /// 101 hours, which is cut back to 100. Lives are refilled and the deadline is persisted.
    /// </summary>
    public void SetInfinite(float minutes)
    {
        if (infiniteLifeTill < UtcNow)
        {
            infiniteLifeTill = UtcNow;
        }

        infiniteLifeTill = infiniteLifeTill.AddMinutes(minutes);

        if (infiniteLifeTill > UtcNow.AddHours(MAX_INFINITE_LIFE_HOURS))
        {
            infiniteLifeTill = UtcNow.AddHours(MAX_INFINITE_LIFE_HOURS);
        }

        FullLife();

        WelrinorObscuredPrefs.SetDate(InfiniteLifeKey, infiniteLifeTill);
    }

    /// <summary>
    /// Negative once the deadline has passed, including at the DateTime.MinValue default.
    /// </summary>
    public TimeSpan GetInfiniteTimeRemaining()
    {
        return infiniteLifeTill - UtcNow;
    }

    /// <summary>
    /// Adds num lives, clamped to CapOfLife, so adding 3 to 4 of 5 leaves 5. resetTimer restarts
    /// the regeneration countdown, and toast shows a message 1.5 seconds later.
    /// </summary>
    public void AddLife(int num = 1, bool resetTimer = false, bool toast = false)
    {
        WelrinorLog.Warn("Adding life : " + num);
        Lifes += num;
        if (Lifes > CapOfLife)
        {
            Lifes = CapOfLife;
        }

        if (resetTimer)
        {
            WelrinorEventManager.Instance.ResetRegisterEvent(EVENT_LIFE_TIMER, LIFE_TIMER_SEC);
        }

        if (toast)
        {
            LeanTween.delayedCall(1.5f, () =>
            {
                WelrinorToast.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_LIFE, num), 2f);
            }).setUseEstimatedTime(true);
        }

        SaveLife();
    }

    /// <summary>
    /// Raises the cap and persists it at once but leaves Lifes alone, so a player who was full is
    /// no longer full until lives regenerate or are added.
    /// </summary>
    public void IncrementCapOfLife(int count, bool showToast = false)
    {
        if (showToast)
            WelrinorToast.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_ADDED_LIFE, count), 4.00f);

        CapOfLife += count;
        ObscuredPrefs.SetInt(PP_KEY_CAP_OF_LIFE, CapOfLife);
    }

    public void FullLife()
    {
        BaseManager.Instance.CreatePlayAudioObject(BaseManager.GetInstance()
                                                                                .fullLife);
        Lifes = CapOfLife;
        SaveLife();
    }

    /// <summary>
    /// If Lifes exceeds the cap, it is clamped and persisted before being returned.
    /// </summary>
    public int GetLife()
    {
        if (Lifes > CapOfLife)
        {
            Lifes = CapOfLife;
            SaveLife();
        }
        return Lifes;
    }

    /// <summary>
    /// Uses exact equality, so a Lifes value above the cap counts as not full.
    /// </summary>
    public bool IsLifeFull()
    {
        return Lifes == CapOfLife;
    }

    public void SpendLife(int count)
    {
        if (HasInfiniteLife)
        {
            return;
        }

        if (Lifes >= count)
        {
            // Spending from a full count restarts the timer, so the first regeneration comes a
            // whole 960 seconds after the life was lost.
            if (Lifes == CapOfLife)
            {
                WelrinorEventManager.Instance.ResetRegisterEvent(EVENT_LIFE_TIMER, LIFE_TIMER_SEC);
            }

            Lifes -= count;
            SaveLife();
        }
        else
        {
            WelrinorLog.Error("Cannot spend life,no life");
        }
    }

    /// <summary>
    /// Pausing saves all three counts through OnDestroy.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        base.OnApplicationPause(pauseStatus);

        if (pauseStatus)
        {
            OnDestroy();
        }
    }

    void OnDestroy()
    {
        SaveLife();
        SaveGems();
        SaveSpins();
    }

    /// <summary>
    /// Negative gems are clamped to zero before writing; PlayerPrefs.Save flushes the write before
    /// the change callback runs.
    /// </summary>
    void SaveGems()
    {
        if (!hasGotInfo)
            return;

        if (Gems < 0)
        {
            Gems = 0;
        }

        ObscuredPrefs.SetInt(PP_KEY_GEMS, Gems);
        PlayerPrefs.Save();
        GemsChanged();
    }

    /// <summary>
    /// Clamps to zero, writes, reschedules the lives-full notification from the new count, then
    /// notifies listeners.
    /// </summary>
    void SaveLife()
    {
        if (Lifes < 0)
        {
            Lifes = 0;
        }

        ObscuredPrefs.SetInt(PP_KEY_LIFES, Lifes);
        SetLifeFullNotification();
        LifeChanged();
    }

    void SaveSpins()
    {
        if (Spins < 0)
        {
            Spins = 0;
        }

        ObscuredPrefs.SetInt(PP_KEY_SPINS, Spins);
        SpinsChanged();
    }

    /// <summary>
    /// Zero when full; otherwise the life timer's remaining time plus one period for each further
    /// missing life. Example: cap 5, 2 lives and 300 s left on the timer give 300 + (5 - 2 - 1) *
    /// 960 = 2220 s. Above the cap, only the timer's remaining time is returned.
    /// </summary>
    public TimeSpan GetTimeToFullLife()
    {
        if (IsLifeFull())
        {
            return default(TimeSpan);
        }
        else
        {
            double remainingLifeSeconds = 0.0d;
            if (Lifes < CapOfLife)
            {
                remainingLifeSeconds = (CapOfLife - Lifes - 1) * LIFE_TIMER_SEC;
            }
            return WelrinorEventManager.Instance.GetTimeRemaining(EVENT_LIFE_TIMER).Add(TimeSpan.FromSeconds(remainingLifeSeconds));
        }
    }

    void SetLifeFullNotification()
    {
        // The running timer plus 960 seconds for each further missing life, as GetTimeToFullLife.
        var totalSecondRemaining = GetTimeToFullLife().TotalSeconds;

        // With under a minute left, nothing is scheduled.
        if (totalSecondRemaining >= 60)
        {
            // Seconds from now until the previously projected full time; if the new estimate is
            // within 30 seconds of it, the existing notification stands.
            double deltaT = lastFullTime.Subtract(DateTime.Now).TotalSeconds;
            if (Math.Abs(totalSecondRemaining - deltaT) < 30)
            {
                return;
            }

            if (lifeNotificationId.HasValue && Singleton<UM_NotificationController>.HasInstance)
            {
                Singleton<UM_NotificationController>.Instance.CancelLocalNotification(lifeNotificationId.Value);
            }

            lastFullTime = DateTime.Now;
            lastFullTime = lastFullTime.AddSeconds(totalSecondRemaining);
            // Schedules only when both the general and the life notification settings are on,
            // although lastFullTime has already been updated either way.
            if (WelrinorSetting.HasInstance && LocalNotifications.HasInstance
                && WelrinorSetting.Instance.userSetting.notificationOn
                && WelrinorSetting.Instance.userSetting.lifeNotificationOn)
            {
                lifeNotificationId = LocalNotifications.Instance.ScheduleFullLife((int)totalSecondRemaining);
            }
        }
    }

    /// <summary>
    /// Schedules a notification for when the spin wheel's event timer expires, cancelling the
    /// previous one first; nothing is scheduled when under 60 seconds remain or the spin
    /// notification setting is off.
    /// </summary>
    void ScheduleSpinWheelNotification()
    {
        var secondsToSpin = WelrinorEventManager.Instance.GetTimeRemaining(SpinWheelUI.MY_EVENT_KEY).TotalSeconds;
        if (secondsToSpin < 60)
            return;

        if (spinNotificationId.HasValue)
        {
            Singleton<UM_NotificationController>.Instance.CancelLocalNotification(spinNotificationId.Value);
        }
        if (WelrinorSetting.HasInstance && LocalNotifications.HasInstance
            && WelrinorSetting.Instance.userSetting.notificationOn
            && WelrinorSetting.Instance.userSetting.spinNotificationOn)
        {
            spinNotificationId = LocalNotifications.Instance.ScheduleSpinWheel((int)secondsToSpin);
        }
    }
}
