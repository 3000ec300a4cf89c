/*
 * Opens the game-service leaderboard and achievement screens and unlocks tiered achievements. Each
 * UI call first goes through PromptConnect, which starts a login and skips the screen when the
 * player is not connected. ReportRich and ReportAllLevelAchievements walk an ordered chain of
 * thresholds through SubmitAchievement. Check skips any achievement already at full progress. Each
 * successful unlock also reveals the next tier.
 */
using UnityEngine;

public class GameServiceManager : Welrinor.WelrinorSingleton<GameServiceManager> {
	/// <summary>
	/// The leaderboard opened by ShowLeaderboardHighScoreUI.
	/// </summary>
	public const string SCORE_LEADERBOARD_ID = "LevelScore";

	public class AchievementIds {
		public const string COTTONCANDY = "CottonCandy";
		public const string SODA = "Soda";
		public const string FRUITCREAM = "FruitCream";
		public const string BUBBLEGUM = "Bubblegum";
		public const string ICECREAM = "IceCream";
		public const string EASTEREGG = "EasterEgg";
		public const string CAKEPASTRIES = "CakePastries";
		public const string SMOOTHIESSHAKES = "SmoothiesShakes";
		public const string CANDY = "Candy";

		public const string RICH = "Rich";
		public const string RICHER = "Richer";
		public const string RICHEST = "Richest";
	}

	/// <summary>
	/// Thresholds paired by name with AchievementIds. The level chain compares against a level
	/// number, and the rich chain compares against a gem count.
	/// </summary>
	public class AchievementValues {
		public const int COTTONCANDY = 18;
		public const int SODA = 88;
		public const int FRUITCREAM = 341;
		public const int BUBBLEGUM = 496;
		public const int ICECREAM = 695;
		public const int EASTEREGG = 897;
		public const int CAKEPASTRIES = 1087;
		public const int SMOOTHIESSHAKES = 1196;
		public const int CANDY = 1493;

		public const int RICH = 200;
		public const int RICHER = 500;
		public const int RICHEST = 2000;
	}

	public void Initialize() {
	}

	/// <summary>
	/// When not connected, this tap only starts the login, and the player must tap again once
	/// connected.
	/// </summary>
	public void ShowLeaderboardsUI() {
		if (!PromptConnect()) {
			return;
		}
		SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
	}

	public void ShowLeaderboardHighScoreUI() {
		if (!PromptConnect()) {
			return;
		}
		SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI( GameServiceManager.SCORE_LEADERBOARD_ID );
	}

	public void ShowAchievementUI() {
		if (!PromptConnect()) {
			return;
		}
		SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
	}

	/// <summary>
	/// The || chain stops at the first tier that unlocks, so at most one tier is granted per call.
	/// For example, with 600 gems, the first call unlocks RICH and reveals RICHER. RICH then reads
	/// as complete, so the next call unlocks RICHER.
	/// </summary>
	public bool ReportRich( int gems ) {
		if (!LoginManager.Instance.IsConnected) {
			return false;
		}
		return SubmitAchievement(gems, AchievementValues.RICH, AchievementIds.RICH, AchievementIds.RICHER) ||
			SubmitAchievement(gems, AchievementValues.RICHER, AchievementIds.RICHER, AchievementIds.RICHEST) ||
			SubmitAchievement(gems, AchievementValues.RICHEST, AchievementIds.RICHEST)
			;
	}

	public bool ReportAllLevelAchievements(int level) {
		if (!LoginManager.Instance.IsConnected) {
			return false;
		}
		// Same one-per-call rule as ReportRich.
		return SubmitAchievement(level, AchievementValues.COTTONCANDY, AchievementIds.COTTONCANDY, AchievementIds.SODA) ||
			SubmitAchievement(level, AchievementValues.SODA, AchievementIds.SODA, AchievementIds.FRUITCREAM) ||
			SubmitAchievement(level, AchievementValues.FRUITCREAM, AchievementIds.FRUITCREAM, AchievementIds.BUBBLEGUM) ||
			SubmitAchievement(level, AchievementValues.BUBBLEGUM, AchievementIds.BUBBLEGUM, AchievementIds.ICECREAM) ||
			SubmitAchievement(level, AchievementValues.ICECREAM, AchievementIds.ICECREAM, AchievementIds.EASTEREGG) ||
			SubmitAchievement(level, AchievementValues.EASTEREGG, AchievementIds.EASTEREGG, AchievementIds.CAKEPASTRIES) ||
			SubmitAchievement(level, AchievementValues.CAKEPASTRIES, AchievementIds.CAKEPASTRIES, AchievementIds.SMOOTHIESSHAKES) ||
			SubmitAchievement(level, AchievementValues.SMOOTHIESSHAKES, AchievementIds.SMOOTHIESSHAKES, AchievementIds.CANDY) ||
			SubmitAchievement(level, AchievementValues.CANDY, AchievementIds.CANDY)
			;
	}

	/// <summary>
	/// Unlocks only when the value reaches the threshold and the achievement is not yet complete.
	/// The next tier is revealed only if one is given; the last tier of each chain passes none.
	/// </summary>
	bool SubmitAchievement( int value, int achValue, string achId, string nextId = null ) {
		if (value >= achValue && Check(achId)) {
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement( achId );
			if (!string.IsNullOrEmpty(nextId)) {
				SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.RevealAchievement( nextId );
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Progress below 100 counts as not yet unlocked. This check also repeats the connection test,
	/// so it fails safely when not connected.
	/// </summary>
	bool Check( string id ) {
		return LoginManager.Instance.IsConnected &&
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.GetAchievementProgress( id ) < 100;
	}

	/// <summary>
	/// Returns false after starting a connection attempt, so the caller skips its action for this
	/// call.
	/// </summary>
	bool PromptConnect() {
		if (!LoginManager.Instance.IsConnected) {
			LoginManager.Instance.Connect();
			return false;
		}
		return true;
	}
}
