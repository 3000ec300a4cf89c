// Stand-in for Stan's Assets Ultimate Mobile game services (sign-in, leaderboards, achievements): no player is signed
// in, so every request is logged and refused; only a test's own call (TestSignIn) signs a player in, and then the
// screens asked for are logged as opened.
using System;
using UnityEngine;

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
    /// <summary>Raised when a player signs in, which only a test's own TestSignIn call does.</summary>
    public static event Action OnPlayerConnected;

    /// <summary>The signed-in player; null until a test's own TestSignIn call signs one in.</summary>
    public UM_Player Player { get; private set; }

    public void Connect() { Refuse("sign-in"); }
    public void ShowLeaderBoardsUI() { Open("leaderboards UI"); }
    public void ShowLeaderBoardUI(string leaderboardId) { Open("leaderboard UI " + leaderboardId); }
    public void ShowAchievementsUI() { Open("achievements UI"); }

    /// <summary>Test only, used by no game code: signs the player in.</summary>
    public static void TestSignIn(string playerId)
    {
        Instance.Player = new UM_Player(playerId);
        OnPlayerConnected?.Invoke();
    }

    void Open(string screen)
    {
        if (Player == null) Refuse(screen);
        else Debug.Log("[GameServices] " + screen + " opened");
    }
    public void UnlockAchievement(string achievementId) { Refuse("unlock achievement " + achievementId); }
    public void RevealAchievement(string achievementId) { Refuse("reveal achievement " + achievementId); }

    /// <summary>Progress in percent: every unlock is refused, so no achievement is ever unlocked and this is 0.</summary>
    public float GetAchievementProgress(string achievementId)
    {
        return 0f;
    }

    void Refuse(string asked)
    {
        Debug.Log("[GameServices] " + asked + " asked: " + (Player == null ? "not signed in" : "not available"));
    }
}

public class UM_Player
{
    public UM_Player(string playerId) { PlayerId = playerId; }

    public string PlayerId { get; private set; }
}
