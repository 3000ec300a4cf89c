/*
 * GetThemeSuffix gives the selected baby bird theme name. It falls back to the purple fly-away
 * bird when no manager exists or the selection is NONE_RANDOMIZE. OnEnable calls Refresh.
 */
using System;
using UnityEngine;
using Welrinor;

[System.Obsolete("Not using")]
public class BabyBirdThemeAnimator : MonoBehaviour
{
	private void OnEnable()
	{
		Refresh();
	}

	string GetThemeSuffix()
	{
		if (LevelCharacterManager.HasInstance && LevelCharacterManager.Instance.selectedBabyBird.me != RescueBirdTheme.NONE_RANDOMIZE)
			return LevelCharacterManager.Instance.selectedBabyBird.me.ToString();
		else
			return RescueBirdTheme.FlyAway_Bird_Purple.ToString();
	}

	private void Refresh()
	{

	}
}
