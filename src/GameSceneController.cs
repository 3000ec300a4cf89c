/*
 * Handles in-level menu actions: pausing and resuming, restarting with a life, advancing, and
 * returning to the map scene. Leaving actions can pass through ShowQuitDialog, which asks for
 * confirmation unless the player has infinite lives. Every route back to the map goes through
 * GoToHomeScene, which clears the static level flags before loading the map and showing the
 * loading screen.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSceneController : MonoBehaviour
{
    public Sprite exitDialogSprite;
    public GameObject PauseMenu, WinMenu, ContinueMenu, LoseMenu;
    public Button PauseButton;
    public CanvasGroup BottomBarGroup;

    void OnEnable()
    {
        ContinueMenu.GetComponent<ContinueUI>().LevelStarted();
    }

    public void PauseGame()
    {
        // Resuming waits for the menu's close animation to finish before it clears the paused flag
        // and re-enables the button. Pausing takes effect at once and disables the button until
        // that close completes.
        if (GameplayController.Instance.gamePaused)
        {
            PauseMenu.GetComponent<TweenMe>().Close(() =>
                {
                    PauseMenu.gameObject.SetActive(false);
                    GameplayController.Instance.gamePaused = false;
                    PauseButton.enabled = true;
                }
            );
        }
        else
        {
            GameplayController.Instance.gamePaused = true;
            PauseMenu.gameObject.SetActive(true);
            PauseButton.enabled = false;
        }
    }

    public void RestartLevelForBabyWitch()
    {
        SceneManager.LoadSceneAsync(Constants.Levels.GAME);
    }

    public void QuitAndRestartGameUsingLife()
    {
        ShowQuitDialog(RestartGameUsingLife, true);
    }

    public void QuitAndGoHome()
    {
        ShowQuitDialog(GoToHomeScene);
    }

    public void RestartGameUsingLife()
    {
        // With at least one life, one life is spent and the level flags are cleared before the
        // game scene reloads; with none, the life shop popup opens and the level stays loaded.
        if (ItemManager.Lifes > 0)
        {
            ItemManager.Instance.SpendLife(1);
            LevelSelectController.UsingLevelUp = false;
            LevelSelectController.IsSecondWitchAttack = false;
            SceneManager.LoadSceneAsync(Constants.Levels.GAME);
        }
        else
        {
            PopupCanvas.Instance.Show(PopupCanvas.PopupType.LIFE_SHOP, string.Empty);
        }
    }

    public void CloseWinMenu()
    {
        GoToHomeScene();
    }

    public void NextLevel()
    {
        if (GameplayController.HasInstance && GameplayController.Instance.CanPlayNextLevel)
        {
            // The play dialog for the following level is requested before the map loads; the map
            // is loaded whether or not the next level is allowed.
            LevelSelectController.ShowPlayDialog(GlobalData.GetCurrentLevel() + 1);
        }

        GoToHomeScene();
    }

    public void GoToHomeScene()
    {
        BranchPairSetup.ResetAllValue();
        SceneManager.LoadSceneAsync(Constants.Levels.MAP);
        WelrinorLoading.Instance.Show(true);
    }

    void OnDestroy()
    {
        if (WelrinorIosRecorder.HasInstance)
        {
            WelrinorIosRecorder.Instance.StopRec();
        }
    }

    void ShowQuitDialog(System.Action onQuit, bool restartButton = false)
    {
        if (ItemManager.Instance.HasInfiniteLife)
        {
            onQuit.Invoke();
            return;
        }

        string yes = TextStrings.Get(Google2u.Localization.rowIds.ID_YES);
        WelrinorDialog.Instance.Show(restartButton ? TextStrings.Get(Google2u.Localization.rowIds.ID_RESTART_LEVEL_DESC) : TextStrings.Get(Google2u.Localization.rowIds.ID_LEVEL_QUIT_DESC), restartButton ? TextStrings.Get(Google2u.Localization.rowIds.ID_RESTART_LEVEL_TITLE) : TextStrings.Get(Google2u.Localization.rowIds.ID_LEVEL_QUIT_TITLE), new[]
            {
                yes,
                TextStrings.Get(Google2u.Localization.rowIds.ID_NO)
            }, true, exitDialogSprite, TweenMe.ShowEffect.FromBottom).Closed += delegate(string buttonText)
            {
                // The clicked button is matched by its localized text, so only the yes label runs
                // the action and any other button does nothing.
                if (buttonText == yes)
                {
                    onQuit.Invoke();
                }
            };
    }
}
