/*
 * Scene singleton that chooses which character and dragon appear in the current level and spawns
 * rescued baby birds. Awake fills any unassigned arrays from child components, including inactive
 * ones, then picks a character and a dragon. Each pick tries the level's own theme from
 * UnlockManager, then the player's BubbleThemeManager choice or a random unlocked theme, then a
 * fixed default. The matching spawner is spawned, every other spawner is freed, and the result is
 * registered with GameplayAnimReporter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json;
using Google2u;
using Welrinor;

public class LevelCharacterManager : WelrinorSingletonScene<LevelCharacterManager>
{
    public CharacterItemSpawner[] characters;

    public DragonItemSpawner[] dragons;

    public BabyBirdItem[] babyBirdFaces;

    public BabyBirdController babyBirdPrefab;

    public DragonItem selectedDragon;

    public CharacterItem selectedCharacter;

    public BabyBirdItem selectedBabyBird;

    public Transform[] dragonPath;

    /// <summary>
    /// Does nothing when the scene has no instance.
    /// </summary>
    public static void SpawnBabyBirdAt(Vector3 pos, RescueBirdTheme theme)
    {
        if (LevelCharacterManager.HasInstance)
        {
            LevelCharacterManager.Instance.SpawnBabyBirdAtInternal(pos, theme);
        }
    }

    void Awake()
    {

        base.Awake();

        if (characters == null || characters.Length == 0)
        {
            characters = GetComponentsInChildren<CharacterItemSpawner>(true);
        }

        if (dragons == null || dragons.Length == 0)
        {
            dragons = GetComponentsInChildren<DragonItemSpawner>(true);
        }

        if (babyBirdFaces == null || babyBirdFaces.Length == 0)
        {
            babyBirdFaces = GetComponentsInChildren<BabyBirdItem>(true);
        }

        if (babyBirdPrefab == null)
        {
            babyBirdPrefab = GetComponentInChildren<BabyBirdController>(true);
        }

        PickCharacter();
        PickDragon();
    }

    /// <summary>
    /// Spawns the bird prefab at a world position without assigning it a face.
    /// </summary>
    private void SpawnBabyBirdAtInternal(Vector3 pos)
    {
        BabyBirdController spawned = Instantiate(babyBirdPrefab);
        spawned.transform.SetParent(transform, false);
        spawned.transform.position = pos;
        spawned.gameObject.SetActive(true);
    }

    /// <summary>
    /// Random pick among the faces whose theme is a dragon bird.
    /// </summary>
    BabyBirdItem PickDragonBird()
    {
        var options = new List<BabyBirdItem>();
        foreach (var item in babyBirdFaces)
        {
            if (item.me.IsDragonBird())
            {
                options.Add(item);
            }
        }

        return WelrinorRandom.pickRandom(options);
    }

    /// <summary>
    /// On dragon levels the requested theme is ignored and a random dragon bird is used; otherwise
    /// the first face with a matching theme is taken. If none is found, an error is logged and any
    /// face is picked at random.
    /// </summary>
    private void SpawnBabyBirdAtInternal(Vector3 pos, RescueBirdTheme birdTheme)
    {
        BabyBirdItem picked = null;

        if (GlobalData.IsDragonLevel())
        {
            picked = PickDragonBird();
        }
        else
        {
            foreach (var item in babyBirdFaces)
            {
                if (item.me == birdTheme)
                {
                    picked = item;
                    break;
                }
            }
        }

        if (picked == null)
        {
            WelrinorLog.Error("No bird found: " + birdTheme);
            picked = WelrinorRandom.pickRandom(babyBirdFaces);
        }

        BabyBirdController spawned = Instantiate(babyBirdPrefab);
        // The chosen face is cloned, so each spawned bird gets its own copy rather than the shared
        // template.
        spawned.InitializeForLevel(Instantiate(picked).GetComponent<BabyBirdItem>());
        spawned.transform.SetParent(transform, false);
        spawned.transform.position = pos;
        spawned.gameObject.SetActive(true);
    }

    CharacterTheme GetRandomUnlockedCharacter()
    {
        return UnlockManager.Instance.GetRandomUnlockedCharacter();
    }

    /// <summary>
    /// Minion_First is always a candidate; Minion_Third and Minion_Second join only when unlocked,
    /// so the pick is among one to three themes.
    /// </summary>
    EnemyTheme GetRandomUnlockedDragon()
    {
        var options = new List<EnemyTheme>();

        options.Add(EnemyTheme.Minion_First);

        if (UnlockManager.Instance.IsUnlocked(EnemyTheme.Minion_Third))
        {
            options.Add(EnemyTheme.Minion_Third);
        }

        if (UnlockManager.Instance.IsUnlocked(EnemyTheme.Minion_Second))
        {
            options.Add(EnemyTheme.Minion_Second);
        }

        return WelrinorRandom.pickRandom(options);
    }

    /// <summary>
    /// Falls back to Waitress when neither the level nor the settings give a specific theme.
    /// </summary>
    private void PickCharacter()
    {
        selectedCharacter = null;

        CharacterTheme current = UnlockManager.Instance.ToUnlockCharacterTheme(GlobalData.GetCurrentLevel(), false);

        if (!current.IsSpecific())
        {
            if (BubbleThemeManager.Instance.charTheme == CharacterTheme.Random)
            {
                current = GetRandomUnlockedCharacter();
            }
            else
            {
                current = BubbleThemeManager.Instance.charTheme;
            }

            if (!current.IsSpecific())
            {
                current = CharacterTheme.Waitress;
            }
        }

        // If several spawners match, the last one's spawn is kept.
        foreach (var item in characters)
        {
            if (item != null && item.me == current)
            {
                selectedCharacter = item.Spawn();
            }
            else if (item != null)
            {
                item.Free();
            }
        }

        // With no match, any CharacterItem under this object, even an inactive one, is used and an
        // error is logged.
        if (selectedCharacter == null)
        {
            selectedCharacter = GetComponentInChildren<CharacterItem>(true);
            WelrinorLog.Error(this.gameObject.name + " : No character is selected ");
        }

        GameplayAnimReporter.Instance.Add(selectedCharacter);
    }

    /// <summary>
    /// Can be run again because the previous dragon is unregistered first. Non-dragon levels end
    /// with no dragon selected.
    /// </summary>
    public void PickDragon()
    {
        if (selectedDragon != null)
        {
            GameplayAnimReporter.Instance.Remove(selectedDragon);
            selectedDragon = null;
        }

        if (!GlobalData.IsDragonLevel())
        {
            return;
        }


        EnemyTheme current = UnlockManager.Instance.ToUnlockDragonTheme(GlobalData.GetCurrentLevel(), false);

		// Witch levels override the level theme: Witch_2 on the second witch attack, Witch_1
		// otherwise.
		if (GlobalData.IsDragonWitchLevel ()) {
			current = LevelSelectController.IsSecondWitchAttack ? EnemyTheme.Witch_2 : EnemyTheme.Witch_1;
		}

        if (!current.IsSpecific())
        {
            if (BubbleThemeManager.Instance.dragTheme == EnemyTheme.Random)
            {
                current = GetRandomUnlockedDragon();
            }
            else
            {
                current = BubbleThemeManager.Instance.dragTheme;
            }

            if (!current.IsSpecific())
            {
                current = EnemyTheme.Minion_First;
            }
        }

        foreach (var item in dragons)
        {
            if (item != null && item.me == current)
            {
                selectedDragon = item.Spawn();
                // The dragon's flight path is taken from the matching spawner.
                dragonPath = item.dragonPath;
            }
            else if (item != null)
            {
                item.Free();
            }
        }

        // The fallback spawns a random spawner, and dragonPath keeps its previous value.
        if (selectedDragon == null)
        {
            selectedDragon = WelrinorRandom.pickRandom(dragons).Spawn();
            WelrinorLog.Error(this.gameObject.name + " : No dragon is unlocked ");
        }

        GameplayAnimReporter.Instance.Add(selectedDragon);
    }

}
