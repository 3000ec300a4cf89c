/*
 * Asks an Android player for external-storage write access in two flows. The general flow shows a
 * randomly worded rationale popup at most once per gap period, recording the prompt time in player
 * prefs. The photo-share flow always ends in the caller's callback: straight away if the
 * permission is held or prompting is no longer allowed, or after the player answers. Once the
 * system stops showing its request dialog, the photo flow offers the app settings page instead and
 * records that it did.
 */
using Welrinor;
using SA.Common.Pattern;
using System;

public class WelrinorPermissionRequester : WelrinorSingleton<WelrinorPermissionRequester>
{
    public const string EXT_PROMPT_TIME_PERF = "EXT_PROMPT_TIME_PERF";
    private const int EXT_PROMPT_GAP_HOURS = 168; //1 week

    private const string EXT_PERMISSION_REQUESTED_KEY = "WelrinorPermissionRequester.EXT_PERMISSION_REQUESTED_KEY";
    private const string EXT_PERMISSION_PHONE_SETTING_KEY = "WelrinorPermissionRequester.EXT_PERMISSION_PHONE_SETTING_KEY";
    private Action photoShareCallback;

    public bool HasExtPermission()
    {
        return PermissionsManager.IsPermissionGranted(AN_Permission.WRITE_EXTERNAL_STORAGE);
    }

    private void RedirectToAppSetting()
    {
        AndroidNativeUtility.OpenSettingsPage("android.settings.APPLICATION_DETAILS_SETTINGS");
    }

    private bool HasDeclinedExtPermForever()
    {
        // True only after this class has requested once and the system would no longer show its
        // request dialog.
        return WelrinorPlayerPrefs.GetBool(EXT_PERMISSION_REQUESTED_KEY) && !PermissionsManager.ShouldShowRequestPermission(AN_Permission.WRITE_EXTERNAL_STORAGE);
    }

    private bool HasShownOpenAppSettingPrompt()
    {
        return WelrinorPlayerPrefs.GetBool(EXT_PERMISSION_PHONE_SETTING_KEY);
    }

    public bool CanPromptForExtPermission(bool photoShareMode)
    {
        if (photoShareMode)
        {
            //For share photo, if player has once go to app setting, just stop prompting forever
            return !HasDeclinedExtPermForever() || !HasShownOpenAppSettingPrompt();
        }
        else
        {
            // With no saved time, the default MinValue makes the elapsed hours huge, so the first
            // call allows a prompt.
            return DateTime.UtcNow.Subtract(WelrinorPlayerPrefs.GetDate(EXT_PROMPT_TIME_PERF, DateTime.MinValue)).TotalHours > EXT_PROMPT_GAP_HOURS;
        }
    }

    public void RequestExtPermForPerf()
    {
        if (!HasExtPermission() && CanPromptForExtPermission(false))
        {
            string message = TextStrings.Get(WelrinorRandom.pickRandom(
                Google2u.Localization.rowIds.ID_ANDROID_EXT_STORAGE_JUSTI_CACHE,
                Google2u.Localization.rowIds.ID_ANDROID_EXT_STORAGE_JUSTI_INTERNET));
            // The time is saved before the popup appears, so the gap applies whether the player
            // grants, denies or dismisses.
            WelrinorPlayerPrefs.SetDate(EXT_PROMPT_TIME_PERF, DateTime.UtcNow);

            MNPopup popUp = new MNPopup(TextStrings.Get(Google2u.Localization.rowIds.ID_PERMISSION_REQUIRED), message);
            popUp.AddAction(TextStrings.Get(Google2u.Localization.rowIds.ID_GRANT), RequestExtPermission);
            popUp.AddAction(TextStrings.Get(Google2u.Localization.rowIds.ID_DENY), () => { });
            popUp.Show();
        }
    }

    private void RequestExtPermission()
    {
        WelrinorPlayerPrefs.SetBool(EXT_PERMISSION_REQUESTED_KEY, true);
        Singleton<PermissionsManager>.Instance.RequestPermissions(new AN_Permission[] { AN_Permission.WRITE_EXTERNAL_STORAGE });
    }

    public void RequestExtPermForPhoto(Action onCallback)
    {
        // Stored before any check, so each path below invokes this latest callback.
        photoShareCallback = onCallback;
        if (!HasExtPermission() && CanPromptForExtPermission(true))
        {
            bool neverAsk = HasDeclinedExtPermForever();
            if (neverAsk)
            {
                // Recorded now, which makes this settings prompt the last one in photo mode.
                WelrinorPlayerPrefs.SetBool(EXT_PERMISSION_PHONE_SETTING_KEY, true);
            }

            string message = TextStrings.Get((neverAsk) ? Google2u.Localization.rowIds.ID_ANDROID_EXT_STORAGE_NEVER_ASK : Google2u.Localization.rowIds.ID_ANDROID_EXT_STORAGE_RE_REQUEST);
            string yes = TextStrings.Get((neverAsk) ? Google2u.Localization.rowIds.ID_SETTING_GRANT : Google2u.Localization.rowIds.ID_YES);
            string no = TextStrings.Get(neverAsk ? Google2u.Localization.rowIds.ID_NET_GLOB_INSTA_LOGIN_LAT_INF_1_BUTT_NO : Google2u.Localization.rowIds.ID_DENY);

            MNPopup popUp = new MNPopup(TextStrings.Get(Google2u.Localization.rowIds.ID_PERMISSION_REQUIRED), message);
            popUp.AddAction(yes, OnYes);
            popUp.AddAction(no, CallbackForPhoto);
            popUp.Show();
        }
        else
        {
            CallbackForPhoto();
        }
    }

    private void OnYes()
    {
        bool neverAsk = HasDeclinedExtPermForever();
        if (neverAsk)
        {
            // This path doesn't invoke photoShareCallback. Only the request path does, after the
            // system reports a result.
            RedirectToAppSetting();
        }
        else
        {
            PermissionsManager.ActionPermissionsRequestCompleted -= HandleActionPermissionsRequestCompleted;
            PermissionsManager.ActionPermissionsRequestCompleted += HandleActionPermissionsRequestCompleted;
            RequestExtPermission();
        }
    }

    private void HandleActionPermissionsRequestCompleted(AN_GrantPermissionsResult res)
    {
        PermissionsManager.ActionPermissionsRequestCompleted -= HandleActionPermissionsRequestCompleted;
        CallbackForPhoto();
    }

    private void CallbackForPhoto()
    {
        if (photoShareCallback != null)
        {
            photoShareCallback();
        }
    }
}
