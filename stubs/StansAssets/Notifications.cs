// Stand-in for Stan's Assets notifications (Ultimate Mobile local notifications, Android Native toasts): nothing is
// shown on a device; each request is logged.
using UnityEngine;

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController>
{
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
