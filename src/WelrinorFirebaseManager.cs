/*
 * Keeps Firebase user properties in step with the player's identifiers. Initialize subscribes to
 * connection, login and language events and starts a wait for the advertiser id. Each of these,
 * and the end of the wait, calls SetFirebaseUserProperties. That method sends only ids that are
 * new or changed, tracked in the string fields. Resume logs app_open, and quitting unsubscribes.
 */
using Welrinor;
using Welrinor.Mogas;
using SA.Common.Pattern;
using System.Collections;
using UnityEngine;

public class WelrinorFirebaseManager : WelrinorSingleton<WelrinorFirebaseManager>
{
    /// <summary>
    /// Set after screen resolution and aspect ratio are sent, so those two are sent once per
    /// manager instance.
    /// </summary>
    private bool oneTimeSend;

    private string advertiserId = string.Empty;

    private string deviceId = string.Empty;

    private string userId = string.Empty;

    private string gameServiceId = string.Empty;

    private string fbId = string.Empty;

    private string gameLanguage = string.Empty;

    private Coroutine advIdWait;

    /// <summary>
    /// Always false, so no Firebase analytics call sends anything.
    /// </summary>
    public static bool IsFirebaseEnabled()
    {
        return false;
    }

    public void Initialize()
    {
        // Unsubscribing first means a second Initialize does not subscribe the handlers twice. It
        // also stops an earlier wait coroutine.
        AppIsQuiting();
        Mogas.OnConnected += SetFirebaseUserProperties;
        UM_GameServiceManager.OnPlayerConnected += SetFirebaseUserProperties;
        FacebookManager.OnLogin += OnFbLogin;
        TextStrings.LanguageChanged += SetFirebaseUserProperties;
        advIdWait = StartCoroutine(WaitForAdvId());
        SetFirebaseUserProperties();
    }

    protected override void RefreshPause()
    {
        base.RefreshPause();
        WelrinorFirebaseAnalytics.Log("app_open");
    }

    protected override void AppIsQuiting()
    {
        base.AppIsQuiting();
        Mogas.OnConnected -= SetFirebaseUserProperties;
        UM_GameServiceManager.OnPlayerConnected -= SetFirebaseUserProperties;
        FacebookManager.OnLogin -= OnFbLogin;
        TextStrings.LanguageChanged -= SetFirebaseUserProperties;
        if (advIdWait != null)
        {
            StopCoroutine(advIdWait);
        }
    }

    private IEnumerator WaitForAdvId()
    {
        float start = Time.realtimeSinceStartup;
        // Polls once per frame until an advertiser id exists or 7 s of real time pass, unaffected
        // by timeScale. It then sends the properties either way.
        while (!WelrinorIdentifiers.Instance.HasAdvId && Time.realtimeSinceStartup - start < 7f)
        {
            yield return null;
        }
        SetFirebaseUserProperties();
    }

    private bool NeedUpdate(string oldVal, string newVal)
    {
        // True only for a non-empty value that differs ignoring case. An old abc and a new ABC
        // give false, and an empty new value never replaces a stored one.
        return !string.IsNullOrEmpty(newVal) && !string.Equals(newVal, oldVal, System.StringComparison.OrdinalIgnoreCase);
    }

    private void OnFbLogin()
    {
        // The login event is logged before the properties are refreshed, so the Facebook id is
        // sent after the event.
        WelrinorFirebaseAnalytics.Log(Constants.Firebase.Events.Login.EVENT_NAME);
        SetFirebaseUserProperties();
    }

    public void SetFirebaseUserProperties()
    {
        if (NeedUpdate(advertiserId, WelrinorIdentifiers.Instance.WelrinorAdvertiserId))
        {
            advertiserId = WelrinorIdentifiers.Instance.WelrinorAdvertiserId;
            WelrinorFirebaseAnalytics.SetUserProperty(Constants.Firebase.UserProperties.ADVERTISTING_ID, advertiserId);
        }
        if (NeedUpdate(deviceId, WelrinorIdentifiers.Instance.DeviceId))
        {
            deviceId = WelrinorIdentifiers.Instance.DeviceId;
            WelrinorFirebaseAnalytics.SetUserProperty(Constants.Firebase.UserProperties.DEVICE_ID, deviceId);
        }
        // Optional services are checked for an instance, and for a player or logged-in user,
        // before their ids are read.
        if (Mogas.HasInstance && NeedUpdate(userId, Mogas.Instance.UserId))
        {
            userId = Mogas.Instance.UserId;
            WelrinorFirebaseAnalytics.SetUserProperty(Constants.Firebase.UserProperties.MOGAS_ID, userId);
        }
        if (Singleton<UM_GameServiceManager>.HasInstance && Singleton<UM_GameServiceManager>.Instance.Player != null && NeedUpdate(gameServiceId, Singleton<UM_GameServiceManager>.Instance.Player.PlayerId))
        {
            gameServiceId = Singleton<UM_GameServiceManager>.Instance.Player.PlayerId;
            WelrinorFirebaseAnalytics.SetUserProperty(Constants.Firebase.UserProperties.GAME_SERVICE_ID, gameServiceId);
        }
        if (Singleton<SPFacebook>.HasInstance && Singleton<SPFacebook>.Instance.IsLoggedIn && Singleton<SPFacebook>.Instance.userInfo != null && NeedUpdate(fbId, Singleton<SPFacebook>.Instance.userInfo.Id))
        {
            fbId = Singleton<SPFacebook>.Instance.userInfo.Id;
            WelrinorFirebaseAnalytics.SetUserProperty(Constants.Firebase.UserProperties.FB_ID, fbId);
        }
        if (TextStrings.HasInstance && NeedUpdate(gameLanguage, TextStrings.Instance.LanguageValue))
        {
            gameLanguage = TextStrings.Instance.LanguageValue;
            WelrinorFirebaseAnalytics.SetUserProperty(Constants.Firebase.UserProperties.GAME_LANGUAGE, gameLanguage);
        }
        if (!oneTimeSend)
        {
            oneTimeSend = true;
            WelrinorFirebaseAnalytics.SetUserProperty(Constants.Firebase.UserProperties.SCREEN_RESOLUTION, Screen.width + "x" + Screen.height);
            // N2 gives two decimals in the current culture's format; for example, 1920 high by
            // 1080 wide gives 1.78.
            WelrinorFirebaseAnalytics.SetUserProperty(Constants.Firebase.UserProperties.ASPECT_RATIO, ((double)Screen.height / (double)Screen.width).ToString("N2"));
        }
    }
}
