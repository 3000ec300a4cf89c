/*
 * On click, opens the high-score leaderboard UI when the login manager reports a connection,
 * otherwise asks it to connect.
 */
using UnityEngine;
using Welrinor;

public class LeaderboardButton : WelrinorButtonInteractable
{

    protected override void OnClick()
    {
        base.OnClick();
        if (LoginManager.Instance.IsConnected)
        {
            GameServiceManager.Instance.ShowLeaderboardHighScoreUI();
        }
        else
        {
            LoginManager.Instance.Connect();
        }
    }
}
