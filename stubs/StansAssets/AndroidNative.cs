// Stand-in for Stan's Assets Android Native (runtime permissions, settings page): every permission request is
// answered "denied", so no permission is ever granted.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AN_Permission
{
    WRITE_EXTERNAL_STORAGE
}

public class AN_GrantPermissionsResult
{
    public AN_GrantPermissionsResult(Dictionary<AN_Permission, bool> granted) { Granted = granted; }

    /// <summary>Each requested permission and whether it was granted.</summary>
    public Dictionary<AN_Permission, bool> Granted { get; private set; }
}

public class PermissionsManager : SA.Common.Pattern.Singleton<PermissionsManager>
{
    readonly HashSet<AN_Permission> denied = new HashSet<AN_Permission>();

    public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

    /// <summary>Every request is denied, so nothing is granted.</summary>
    public static bool IsPermissionGranted(AN_Permission permission)
    {
        return false;
    }

    /// <summary>As the system does after a plain refusal: true once the permission was asked for and denied.</summary>
    public static bool ShouldShowRequestPermission(AN_Permission permission)
    {
        return HasInstance && Instance.denied.Contains(permission);
    }

    /// <summary>Answers at once through ActionPermissionsRequestCompleted: every permission denied.</summary>
    public void RequestPermissions(AN_Permission[] permissions)
    {
        var granted = new Dictionary<AN_Permission, bool>();
        foreach (AN_Permission p in permissions)
        {
            denied.Add(p);
            granted[p] = false;
        }
        Debug.Log("[AndroidNative] permissions asked: " + string.Join(", ", permissions) + ": denied");
        ActionPermissionsRequestCompleted?.Invoke(new AN_GrantPermissionsResult(granted));
    }
}

public static class AndroidNativeUtility
{
    public static void OpenSettingsPage(string action)
    {
        Debug.Log("[AndroidNative] open settings page " + action);
    }
}
