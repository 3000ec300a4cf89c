/*
 * Draws debug buttons at the right edge of the screen. One opens PhotoUI. The others each pick a
 * random character, baby bird, dragon or animal theme and pass it to UnlockUI to unlock.
 */
using UnityEngine;
using Welrinor;

public class TestUnlockUI : MonoBehaviour {
	void OnGUI()
	{
		// Rows are spaced buttonWidth apart around the vertical centre. For a screen 1080 high,
		// centerY is 540, so the rows run Animals 340, Witches 440, Photo 540, BabyBird 640 and
		// Dragon 740.
		int centerY = Screen.height / 2;
		int buttonWidth = 100;
		// Buttons are 80 wide but offset by buttonWidth (100) from the right edge, which leaves a
		// 20-pixel gap.
		if (GUI.Button(new Rect(Screen.width - buttonWidth, centerY, 80, 50), "Photo"))
		{
			PhotoUI.Instance.Show(true);
		}

		if (GUI.Button(new Rect(Screen.width - buttonWidth, centerY - buttonWidth, 80, 50), "Witches"))
		{
			// The pool includes CharacterTheme.Random, so that value can also reach
			// UnlockCharacterTheme.
			CharacterTheme ct = WelrinorRandom.pickRandom<CharacterTheme>(new CharacterTheme[] {CharacterTheme.Random, CharacterTheme.Waitress, CharacterTheme.Vendor, CharacterTheme.ShopKeeper, CharacterTheme.Kid, CharacterTheme.CandyMaker, CharacterTheme.Chef});
			Debug.Log ("Unlocking character theme"+ct);
			UnlockUI.Instance.UnlockCharacterTheme(ct);
		}

		if (GUI.Button(new Rect(Screen.width - buttonWidth, centerY + buttonWidth, 80, 50), "BabyBird"))
		{
			// The pool also includes the obsolete bird themes and the attacking birds.
			RescueBirdTheme birdTheme = WelrinorRandom.pickRandom<RescueBirdTheme>(new RescueBirdTheme[] {RescueBirdTheme.FlyAway_Bird_Green, RescueBirdTheme.FlyAway_Bird_Pink, RescueBirdTheme.FlyAway_Bird_Purple,RescueBirdTheme.FlyAway_Bird_Red, RescueBirdTheme.FlyAway_Bird_Blue,RescueBirdTheme.Bird_DarkGreen_Obsolete,RescueBirdTheme.Bird_LightGreen_Obsolete,RescueBirdTheme.FlyAway_Bird_Yellow, RescueBirdTheme.Attacking_Bird_First,RescueBirdTheme.Attacking_Bird_Second});
			Debug.Log ("Unlocking flying bird: "+birdTheme);
			UnlockUI.Instance.UnlockBabyBirdTheme( birdTheme );
		}

		if (GUI.Button(new Rect(Screen.width - buttonWidth, centerY + 2 * buttonWidth, 80, 50), "Dragon"))
		{
			// The pool leaves out EnemyTheme.Random.
			EnemyTheme dragon = WelrinorRandom.pickRandom<EnemyTheme>(new EnemyTheme[] {EnemyTheme.Minion_First, EnemyTheme.Minion_Second, EnemyTheme.Minion_Third, EnemyTheme.MiniBoss_Darla, EnemyTheme.Boss_MadDoc});
			Debug.Log ("Unlocking Dragon: "+dragon);
			UnlockUI.Instance.UnlockDragonTheme( dragon );
		}

		if (GUI.Button(new Rect(Screen.width - buttonWidth, centerY - 2 * buttonWidth, 80, 50), "Animals"))
		{
			UnlockUI.Instance.UnlockAnimal(WelrinorRandom.pickRandom<Animals>(new Animals[] {
				Animals.Bg_Creature_2, Animals.Bg_Creature_1,
				Animals.Bg_Creature_4, Animals.Bg_Creature_3,
			}));
		}
	}
}
