/*
 * Manages the level map. It hands out level buttons from a pool matched by theme, places an
 * achievement box on a level's button once that button exists, and maps a level number to the
 * MapWorld that contains it. Whichever instance runs Awake last becomes the static Instance. Boxes
 * are tracked per level, so each level gets at most one.
 */
using System.Collections;
using System.Collections.Generic;
using Welrinor;
using UnityEngine;

[ExecuteInEditMode]
public class BranchPairSetup : MonoBehaviour
{
    public const int MAXLEVEL = 5000;

    public GameObject MapAchievementBoxPrefab;

    public MapWorld[] worlds;

    public static BranchPairSetup Instance;
    public List<SelectLevel> spawnedButtons = new List<SelectLevel>();
    private Dictionary<int, MapAchievementBox> spawnedBoxes = new Dictionary<int, MapAchievementBox>();

    void Awake()
    {
        // The prefab is a scene object used only as a template, so it is hidden here and each copy
        // is switched on after Instantiate.
        Instance = this;

        MapAchievementBoxPrefab.SetActive(false);
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public SelectLevel GetLevelButton(int id = 1)
    {
        // Reuses the first inactive button whose theme matches the level's theme and marks it
        // active; when none matches, a new button is spawned and added to the pool.
        var thisTheme = SpriteLoader.Instance.GetLevel(id).theme;
        foreach (var s in spawnedButtons)
        {
            if (!s.IsActive && s.theme == thisTheme)
            {
                s.IsActive = true; 
                return s;
            }
        }

        return SpawnLevelButton(id);
    }

    public SelectLevel SpawnLevelButton(int id = 1)
    {
        var thisTheme = SpriteLoader.Instance.GetLevel(id).theme;

        var button = Instantiate(SpriteLoader.Instance.GetLevel(id).buttonPrefab);
        var selectLevel = button.GetComponentInChildren<SelectLevel>();
        selectLevel.theme = thisTheme;
        selectLevel.IsActive = true;
        spawnedButtons.Add(selectLevel);
        return selectLevel;
    }

    private SelectLevel FindSpawnedLevelButton(int levelId)
    {
        foreach (var s in spawnedButtons)
        {
            if (s.ID == levelId)
                return s;
        }
        return null;
    }

    public void SpawnAchievmentBox(int level)
    {
        if (spawnedBoxes.ContainsKey(level) == false)
        {
            StartCoroutine(SpawnGiftBox(level));
        }
    }

    IEnumerator SpawnGiftBox(int level)
    {
        Debug.Log("Trying to spawn box at: " + level);
        // Waits until some spawned button has this level's ID, then checks the dictionary again
        // because another coroutine for the same level may have added a box during the wait.
        yield return new WaitUntil(() => FindSpawnedLevelButton(level) != null);
        if (spawnedBoxes.ContainsKey(level))
            yield break;
        Debug.Log("Spawning box at: " + level);

        GameObject myBox = Instantiate(MapAchievementBoxPrefab); 
        myBox.transform.SetParent(transform, true);
        myBox.transform.position = FindSpawnedLevelButton(level).transform.position + new Vector3(0, 0, 0);
        myBox.SetActive(true);
        MapAchievementBox box = myBox.GetComponentInChildren<MapAchievementBox>();
        box.Initialize(level);

        spawnedBoxes.Add(level, box);
    }

    public MapWorld GetWorld(int number)
    {
        // Level numbers are clamped first, so 0 is looked up as 1 and 6000 as 5000; if no world
        // contains the number, an error is logged and null is returned.
        number = Mathf.Clamp(number, 1, MAXLEVEL);
        foreach (var w in worlds)
        {
            if (w.Contains(number))
                return w;
        }
        WelrinorLog.Error("Cannot find MapWorld for level: " + number);
        return null;
    }

    public LevelButtonParent GetLevel(int number)
    {
        return GetWorld(number).GetLevel(number);
    }

    public static void ResetAllValue()
    {
        LevelSelectController.FinishedSetup = false;
        LevelSelectController.UsingLevelUp = false;
        LevelSelectController.IsSecondWitchAttack = false;
    }
}
