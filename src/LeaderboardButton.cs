using UnityEngine;
using Welrinor;

public class LeaderboardButton : WelrinorButtonInteractable
{

    /// <summary>
    /// When not connected, a click starts login instead of opening the leaderboard.
    /// </summary>
    protected override void OnClick()
    {
        base.OnClick();
        if (WelrinorSingleton<LoginManager>.Instance.IsConnected)
        {
            WelrinorSingleton<GameServiceManager>.Instance.ShowLeaderboardHighScoreUI();
        }
        else
        {
            WelrinorSingleton<LoginManager>.Instance.Connect();
        }
    }
}
