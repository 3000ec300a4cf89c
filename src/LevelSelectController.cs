using UnityEngine;
using UnityEngine.SceneManagement;
using Welrinor;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// The choices carried between the map and a level, and the play dialog that starts a level. The map scene
/// holds it: once the map is set up, the loading overlay shown on the way from a level is hidden.
/// </summary>
public class LevelSelectController : MonoBehaviour
{
    /// <summary>
    /// Seconds the map waits before opening a play dialog asked for from a level, so the map's own popups can
    /// cancel it through needShowPlayDialog.
    /// </summary>
    private const float AUTO_PLAY_DELAY = 1f;

    /// <summary>
    /// A level-up product was bought for the level being played.
    /// </summary>
    public static bool UsingLevelUp;

    public static bool IsSecondWitchAttack;

    public static bool FinishedSetup;

    /// <summary>
    /// The level last tapped on the map.
    /// </summary>
    public static int LastVisit;

    /// <summary>
    /// The level just unlocked by a win, and whether its map reward was given.
    /// </summary>
    public static int NewUnlockedLevel;

    public static bool NewLevelRewardRecieved;

    /// <summary>
    /// A play dialog asked for from a level waits to open when the map has loaded.
    /// </summary>
    public static bool needShowPlayDialog;

    private static int pendingLevel;

    private void Start()
    {
        if (WelrinorLoading.HasInstance)
        {
            WelrinorLoading.Instance.Hide();
        }
    }

    /// <summary>
    /// Opens the play dialog of the level on the map; asked from another scene, it opens after the map loads.
    /// </summary>
    public static void ShowPlayDialog(int level)
    {
        if (SceneManager.GetActiveScene().buildIndex == Constants.Levels.MAP)
        {
            OpenPlayDialog(level);
            return;
        }
        pendingLevel = level;
        needShowPlayDialog = true;
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex != Constants.Levels.MAP)
        {
            return;
        }
        SceneManager.sceneLoaded -= OnSceneLoaded;
        LeanTween.delayedCall(AUTO_PLAY_DELAY, () =>
        {
            if (needShowPlayDialog)
            {
                needShowPlayDialog = false;
                OpenPlayDialog(pendingLevel);
            }
        });
    }

    /// <summary>
    /// Playing costs a life and loads the level; without a life the life shop opens instead.
    /// </summary>
    private static void OpenPlayDialog(int level)
    {
        string play = TextStrings.Get(rowIds.ID_PLAY);
        string title = TextStrings.Get(rowIds.ID_LEVEL) + " " + level;
        string best = TextStrings.Get(rowIds.ID_BEST) + " " + LevelPlayerPrefs.GetScore(level);
        WelrinorDialog.Instance.Show(best, title, new string[] { play }).Closed += buttonText =>
        {
            if (buttonText != play)
            {
                return;
            }
            if (!ItemManager.Instance.HasInfiniteLife && ItemManager.Lifes <= 0)
            {
                PopupCanvas.Instance.Show(PopupCanvas.PopupType.LIFE_SHOP, string.Empty);
                return;
            }
            ItemManager.Instance.SpendLife(1);
            GlobalData.SetCurrentLevel(level);
            SceneManager.LoadSceneAsync(Constants.Levels.GAME);
        };
    }
}
