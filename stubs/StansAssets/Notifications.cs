// Stand-in for Stan's Assets notifications (Ultimate Mobile local notifications, Android Native toasts): nothing is
// shown on a device; each request is logged.
using UnityEngine;

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController>
{
    int lastId;

    /// <summary>Schedules a local notification in the given seconds; nothing is shown, the request is logged. Returns its
    /// id, one more than the last one given out.</summary>
    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        lastId++;
        Debug.Log("[Notifications] schedule local notification " + lastId + " in " + seconds + " s: " + title + ": " + message);
        return lastId;
    }

    public void CancelLocalNotification(int id)
    {
        Debug.Log("[Notifications] cancel local notification " + id);
    }
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
    public void ShowToastNotification(string text)
    {
        Debug.Log("[Notifications] toast: " + text);
    }
}
