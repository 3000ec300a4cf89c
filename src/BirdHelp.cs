/*
 * Help panel that explains whatever unlocks at the current level. Each time it is enabled, it asks
 * UnlockManager for the dragon, animal, baby bird and boost tied to that level. It then shows the
 * first match, in that priority, through CharactersUI or the boost icon, and fills in two
 * localized instruction lines and a heading. When nothing unlocks, it shows a random fly-away bird
 * with general help text.
 */
using UnityEngine;
using Spine.Unity;
using Welrinor;

public class BirdHelp : MonoBehaviour {
	public ImageBlinker blinker;
	public WelrinorText t1;
	public WelrinorText t2;
	public WelrinorText heading;

	public void Set(ImageBlinker blink)
	{
		// Fills blinker from this object's ImageBlinker only when none is assigned.
		if(blinker == null) blinker = GetComponent<ImageBlinker>();
	}

	void OnEnable ()
	{
		if(blinker == null) blinker = GetComponent<ImageBlinker>();
			
		// Set the character actors:
		EnemyTheme toUnlockDragon = UnlockManager.Instance.ToUnlockDragonTheme(GlobalData.GetCurrentLevel(),true);
		Animals toUnlockAnimal = UnlockManager.Instance.ToUnlockAnimal(GlobalData.GetCurrentLevel(),true);
		RescueBirdTheme toUnlockBabyBird = UnlockManager.Instance.ToUnlockBabyBirdTheme(GlobalData.GetCurrentLevel(),true);
		BoostType toUnlockBoost = UnlockManager.Instance.ToUnlockBoost(GlobalData.GetCurrentLevel(),true);

		// Branches are tested in order, so a dragon wins over an animal, bird or boost unlocking
		// at the same level.
		if (toUnlockDragon.IsSpecific())
		{
			CharactersUI.Instance.Show (toUnlockDragon);
			t1.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_DRAGON_1));
			t2.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_DRAGON_2));
			heading.Set(toUnlockDragon.GetName());
		}
		else if (toUnlockAnimal.IsWalkAnimal())
		{
			CharactersUI.Instance.Show(toUnlockAnimal);
			t1.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_ANIMAL_1));
			t2.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_ANIMAL_2));
			heading.Set(toUnlockAnimal.GetName ());
		}
		else if (toUnlockAnimal.IsFlyBird())
		{
			CharactersUI.Instance.Show(toUnlockAnimal);
			t1.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_ANIMAL_BIRD_1));
			t2.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_ANIMAL_BIRD_2));
			heading.Set(toUnlockAnimal.GetName ());
		}
		else if (toUnlockBabyBird.IsFlyBird())
		{
			CharactersUI.Instance.Show(toUnlockBabyBird);
			t1.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_BABY_BIRDS_FLY_1));
			t2.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_BABY_BIRDS_FLY_2));
			heading.Set(toUnlockBabyBird.GetName ());
		}
		else if (toUnlockBoost.IsSpecific())
		{
			// Boosts have no character, so their icon is shown through the blinker instead of
			// CharactersUI, and the second text line is cleared.
			blinker.images = new Sprite [] { SpriteLoader.Instance.GetBoostIconSprite(toUnlockBoost) };
			t1.Set(toUnlockBoost.GetDescription ());
			t2.Set(string.Empty);
			heading.Set(toUnlockBoost.GetName ());
		}
		// Local Gift
		else
		{
			// A new random colour is chosen on every enable.
			RescueBirdTheme me = WelrinorRandom.pickRandom(RescueBirdTheme.FlyAway_Bird_Pink,RescueBirdTheme.FlyAway_Bird_Green,RescueBirdTheme.FlyAway_Bird_Purple);
			CharactersUI.Instance.Show(me);
			
			t1.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_HELP_1));
			t2.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_HOW_TO_PLAY_HELP_2));
			heading.Set(me.GetName());
		}
	}
}
