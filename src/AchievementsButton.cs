/*
 * Hides itself on enable when login is disabled; on click, opens the achievements UI if connected,
 * otherwise starts a login connection.
 */
using UnityEngine;
using Welrinor;

public class AchievementsButton : WelrinorButtonBase
{

	void OnEnable()
	{
		base.OnEnable();
		if (LoginManager.Instance.IsEnabled == false)
		{
			this.gameObject.SetActive(false);
		}
	}

	protected override void OnClick()
	{
		base.OnClick();

		if (LoginManager.Instance.IsConnected)
		{
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
		}
		else
		{
			LoginManager.Instance.Connect();
		}
	}
}
