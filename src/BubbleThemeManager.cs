/*
 * Holds the chosen character and enemy themes, saves each to ObscuredPrefs as an int when it is
 * set, and raises ThemeChanged. Initialize restores both, which fires ThemeChanged twice.
 */
using Welrinor;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class BubbleThemeManager : WelrinorSingleton<BubbleThemeManager>
{
	private const string PP_KEY_CHARACTER_THEME = "CharacterTheme";

	private const string PP_KEY_DRAGON_THEME = "DragonTheme";

	public static Action ThemeChanged = delegate
	{
	};

	public CharacterTheme charTheme;

	public EnemyTheme dragTheme;

	public void Initialize()
	{
		SetTheme((CharacterTheme)ObscuredPrefs.GetInt(PP_KEY_CHARACTER_THEME));
		SetTheme((EnemyTheme)ObscuredPrefs.GetInt(PP_KEY_DRAGON_THEME));
	}

	public void SetTheme(CharacterTheme charTheme)
	{
		this.charTheme = charTheme;
		CheckTheme();
		ObscuredPrefs.SetInt(PP_KEY_CHARACTER_THEME, (int)this.charTheme);
		ThemeChanged();
	}

	public void SetTheme(EnemyTheme dragTheme)
	{
		this.dragTheme = dragTheme;
		CheckTheme();
		ObscuredPrefs.SetInt(PP_KEY_DRAGON_THEME, (int)this.dragTheme);
		ThemeChanged();
	}

	/// <summary>
	/// Runs before saving, so neither setter stores Invalid; it checks both fields, not just the
	/// one being set.
	/// </summary>
	private void CheckTheme()
	{
		if (charTheme == CharacterTheme.Invalid)
		{
			charTheme = CharacterTheme.Random;
		}
		if (dragTheme == EnemyTheme.Invalid)
		{
			dragTheme = EnemyTheme.Random;
		}
	}
}
