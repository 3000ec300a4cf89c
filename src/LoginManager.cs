using SA.Common.Pattern;
using Welrinor;

/// <summary>
/// The player's sign-in to the platform's game services (leaderboards, achievements).
/// </summary>
public class LoginManager : WelrinorSingleton<LoginManager>
{
    /// <summary>
    /// This build has game services to sign in to.
    /// </summary>
    public bool IsEnabled
    {
        get { return true; }
    }

    /// <summary>
    /// True while a player is signed in to the game services.
    /// </summary>
    public bool IsConnected
    {
        get { return Singleton<UM_GameServiceManager>.HasInstance && Singleton<UM_GameServiceManager>.Instance.Player != null; }
    }

    /// <summary>
    /// Asks the game services to sign the player in, and warns at once if that did not sign a
    /// player in; a player who is already signed in is left as is.
    /// </summary>
    public void Connect()
    {
        if (IsConnected)
        {
            return;
        }
        WelrinorLog.Info("LoginManager: asking the game services to sign in");
        Singleton<UM_GameServiceManager>.Instance.Connect();
        if (!IsConnected)
        {
            WelrinorLog.Warn("LoginManager: not signed in to the game services");
        }
    }
}
