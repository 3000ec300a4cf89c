using SA.Common.Pattern;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// Schedules the game's local notifications on the device through the notification plugin, with
/// their text in the current language. Each returns the plugin's id, which cancels it.
/// </summary>
public class LocalNotifications : WelrinorSingleton<LocalNotifications>
{
    /// <summary>
    /// "Lives are full" in the given seconds.
    /// </summary>
    public int ScheduleFullLife(int seconds)
    {
        return Schedule(TextStrings.Get(rowIds.ID_LIFE_FULL_NOTIFICATION), seconds);
    }

    /// <summary>
    /// "The spin wheel is ready" in the given seconds.
    /// </summary>
    public int ScheduleSpinWheel(int seconds)
    {
        return Schedule(TextStrings.Get(rowIds.ID_SPIN_WHEEL_NOTIFICATION), seconds);
    }

    private int Schedule(string message, int seconds)
    {
        int id = Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(Communicator.GAME_NAME, message, seconds);
        WelrinorLog.Dbg("LocalNotifications: [" + id + "] in " + seconds + " s: " + message);
        return id;
    }
}
