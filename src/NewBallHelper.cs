/*
 * Runs the help shown when a gameplay level starts, and removes itself when the player dismisses
 * it. Check chooses one case from the current level. Levels 1, 2 and 5 get animated tutorial
 * prefabs. A level where UnlockManager reports an unlocked boost gets that boost's tutorial.
 * Otherwise the content card describes a bubble listed for this level in UnlockManager.newBalls.
 * If none of these applies, the helper destroys itself. Each shown case pauses gameplay, and the
 * dismiss paths end in UnPauseGame, which destroys the object so OnDestroy can run the callback
 * passed to ShowLevelHelp.
 */
using UnityEngine;
using Welrinor;
using static Google2u.Localization;
using System;
using UnityEngine.UI;

public class NewBallHelper : MonoBehaviour
{

    /// <summary>
    /// Resource paths of the tutorial prefabs, all under the Tutorials folder, loaded through
    /// ResourceLoader.
    /// </summary>
    public class PrefabNames
    {
        private const string PATH = "Tutorials/";
        public const string AIM = PATH + "Tutorial-Aim";
        public const string BIRDS = PATH + "Tutorial-Rescue-Birds";
        public const string SWAP = PATH + "Tutorial-Swap";
        public const string MAGIC = PATH + "Tutorial-Powerup-Rainbow";
        public const string BOMB = PATH + "Tutorial-Powerup-Bomb";
        public const string PEEK = PATH + "Tutorial-Powerup-Peek";
        public const string FIREBALL = PATH + "Tutorial-Powerup-Fireball";
        public const string SNAKE = PATH + "Tutorial-Powerup-Snake";
    }

    /// <summary>
    /// Animator parameters on the tutorial prefabs: the integer selects the tutorial clip and the
    /// bool starts it.
    /// </summary>
    private const string AnimPlayBool = "Play_Tutorial";
    private const string AnimTutorialIndex = "Tutorial_Index";

    private Animator animController;
    /// <summary>
    /// Read on each access rather than cached, so it always refers to the current
    /// GameplayController instance.
    /// </summary>
    private GameplayController gamePlayController { get { return GameplayController.Instance; } }
    public PlaneTweener content;
    public Image icon;
    public WelrinorText title;
    public WelrinorText description;
    public GameObject tutorialParent;
    public NewBall[] newBalls;

    /// <summary>
    /// Set by ShowLevelHelp and invoked when this object is destroyed, whichever path destroyed it.
    /// </summary>
    private System.Action callbackOnDestroy;

    /// <summary>
    /// Seconds of unscaled time that the tutorial's dismiss button stays disabled after a tutorial
    /// spawns.
    /// </summary>
    private const float MIN_TUTORIAL_TIME = 1.5f;

    /// <summary>
    /// Maps a bubble type to its localized help text. Types without a case log an error and return
    /// an empty string, so the card shows no description.
    /// </summary>
    public static string GetBubbleHelp(BubbleType bubbleType)
    {
        switch (bubbleType)
        {
            case BubbleType.THUNDERBALL:
                return TextStrings.Get(rowIds.ID_THUNDER_BALL);
            case BubbleType.BLACK_STONE:
                return TextStrings.Get(rowIds.ID_BLACK_STONE);
            case BubbleType.FROST_BUBBLE:
                return TextStrings.Get(rowIds.ID_FROST_BUBBLE);
            case BubbleType.STAR_BUBBLE:
                return TextStrings.Get(rowIds.ID_STAR_BUBBLE);
            case BubbleType.SKELETON_BUBBLE:
                return TextStrings.Get(rowIds.ID_SKELETON_BUBBLE);
            case BubbleType.STONE_BUBBLE:
                return TextStrings.Get(rowIds.ID_STONE_BUBBLE);
            case BubbleType.MUSHROOM:
                return TextStrings.Get(rowIds.ID_MUSHROOM);
            case BubbleType.SMILEY_BUBBLE:
                return TextStrings.Get(rowIds.ID_SMILEY_BUBBLE);
            default:
                WelrinorLog.Error("Unknown bubble type: " + bubbleType);
                return string.Empty;
        }
    }

    /// <summary>
    /// Both panels start hidden so nothing appears before Check decides what to show.
    /// </summary>
    void Awake()
    {
        content.gameObject.SetActive(false);
        tutorialParent.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (callbackOnDestroy != null)
        {
            callbackOnDestroy();
        }
    }

    /// <summary>
    /// Check runs before the callback is stored. This still works when Check calls Destroy, because
    /// Unity destroys the object at the end of the frame, after the assignment.
    /// </summary>
    public void ShowLevelHelp(System.Action callback = null)
    {
        Check();
        callbackOnDestroy = callback;
    }

    /// <summary>
    /// Instantiates a tutorial prefab under tutorialParent, then locks the parent's Button for
    /// MIN_TUTORIAL_TIME so an immediate tap cannot dismiss it.
    /// </summary>
    GameObject SpawnTutorial(string toSpawn)
    {
        GameObject go = Instantiate(ResourceLoader.Instance.GetObj(toSpawn, false));
        go.transform.SetParent(tutorialParent.transform, false);

        tutorialParent.SetActive(true);

        go.SetActive(true);

        tutorialParent.GetComponent<Button>().interactable = false;

        // Estimated (unscaled) time is used because levels 1 and 2 stop time before spawning. The
        // this != null check skips re-enabling the button if the helper was destroyed during the
        // delay.
        LeanTween.delayedCall(gameObject, MIN_TUTORIAL_TIME, () =>
        {
            if (this != null)
            {
                tutorialParent.GetComponent<Button>().interactable = true;
            }
        }).setUseEstimatedTime(true);

        return go;
    }

    /// <summary>
    /// Spawns the prefab and starts its Animator on the given clip index. A prefab without an
    /// Animator is still shown, just not animated.
    /// </summary>
    void PlayTutorialAnimation(string preafabName, int animTutorialIndex, bool play)
    {
        PlayTutorialAnimation(SpawnTutorial(preafabName).GetComponent<Animator>(), animTutorialIndex, play);
    }

    void PlayTutorialAnimation(Animator animController, int animTutorialIndex, bool play)
    {
        if (animController != null)
        {
            animController.SetInteger(AnimTutorialIndex, animTutorialIndex);
            animController.SetBool(AnimPlayBool, play);
        }
    }

    /// <summary>
    /// Used for the fireball and snake tutorials. Unlike SpawnTutorial it does not lock the button,
    /// and the Animator is enabled only after the TweenMe show tween completes.
    /// </summary>
    void SpawnAnimatedTutorial(string toSpawn)
    {
        GameObject spawned = Instantiate(ResourceLoader.Instance.GetObj(toSpawn, false));
        spawned.transform.SetParent(tutorialParent.transform, false);

        tutorialParent.SetActive(true);

        TweenMe tween = spawned.GetComponent<TweenMe>();

        tween.Show(() =>
        {
            spawned.GetComponent<Animator>().enabled = true;
        });
    }

    /// <summary>
    /// Applies the launcher, aim-dot and next-bubble colours that Check sets for levels 1 to 3, and
    /// changes only the aim dots for level 5. Other levels are left untouched.
    /// </summary>
    public void ChangeBubbleColorforLevels()
    {
        switch (GlobalData.GetCurrentLevel())
        {
            case 1:
            case 2:
                gamePlayController._loadedBubble.SetBubbleColor(Colors.ColorType.BLUE);
                gamePlayController._shootArrow.UpdateDotColor(Colors.ColorType.BLUE);
                gamePlayController._waitingBubble.SetBubbleColor(Colors.ColorType.YELLOW);
                break;
            case 3:
                gamePlayController._loadedBubble.SetBubbleColor(Colors.ColorType.YELLOW);
                gamePlayController._shootArrow.UpdateDotColor(Colors.ColorType.YELLOW);
                gamePlayController._waitingBubble.SetBubbleColor(Colors.ColorType.YELLOW);
                break;
            case 5:
                gamePlayController._shootArrow.UpdateDotColor(Colors.ColorType.YELLOW);
                break;
        }
    }

    /// <summary>
    /// Shows the help for GlobalData's current level. A missing content reference returns before
    /// anything is paused.
    /// </summary>
    public void Check()
    {
        if (content == null)
        {
            return;
        }

        content.gameObject.SetActive(false);

        // Levels 1 and 2 force fixed bubble colours and stop time with PauseGame. They then play
        // clip 0 (aim) or clip 1 (rescue birds) and return.
        if (GlobalData.GetCurrentLevel() == 1)
        {
            gamePlayController._loadedBubble.SetBubbleColor(Colors.ColorType.BLUE);
            gamePlayController._shootArrow.UpdateDotColor(Colors.ColorType.BLUE);
            gamePlayController._waitingBubble.SetBubbleColor(Colors.ColorType.YELLOW);
            PauseGame();
            PlayTutorialAnimation(PrefabNames.AIM, 0, true);
            return;
        }
        else if (GlobalData.GetCurrentLevel() == 2)
        {
            gamePlayController._loadedBubble.SetBubbleColor(Colors.ColorType.BLUE);
            gamePlayController._shootArrow.UpdateDotColor(Colors.ColorType.BLUE);
            gamePlayController._waitingBubble.SetBubbleColor(Colors.ColorType.YELLOW);
            PauseGame();
            PlayTutorialAnimation(PrefabNames.BIRDS, 1, true);
            return;
        }
        else if (GlobalData.GetCurrentLevel() == 3)
        {
            // Level 3 only fixes the colours, then falls through to the boost and new-ball checks
            // below.
            gamePlayController._loadedBubble.SetBubbleColor(Colors.ColorType.YELLOW);
            gamePlayController._shootArrow.UpdateDotColor(Colors.ColorType.YELLOW);
            gamePlayController._waitingBubble.SetBubbleColor(Colors.ColorType.YELLOW);
        }

        // Level 5 sets the gamePaused flag but leaves the time scale alone. It parents the swap
        // tutorial to this object rather than tutorialParent, and starts clip 5 after the
        // tutorial's PlaneTweener finishes showing, if the helper still exists.
        if (GlobalData.GetCurrentLevel() == 5)
        {
            gamePlayController.gamePaused = true;
            GameObject swapTut = Instantiate(ResourceLoader.Instance.GetObj(PrefabNames.SWAP, false));
            swapTut.transform.SetParent(transform, false);

            swapTut.GetComponent<PlaneTweener>().Show(() =>
            {
                if (this != null)
                {
                    PlayTutorialAnimation(swapTut.GetComponent<Animator>(), 5, true);
                }
            });
        }
        else
        {
            // For other levels, a boost that unlocks here selects the matching tutorial, using
            // clip 3 for magic, 2 for bomb and 4 for peek. These branches set gamePaused but leave
            // time running.
            var boostTypeUnlocked = UnlockManager.Instance.ToUnlockBoost(GlobalData.GetCurrentLevel(), true);
            if (boostTypeUnlocked == BoostType.Magic)
            {
                gamePlayController.gamePaused = true;
                PlayTutorialAnimation(PrefabNames.MAGIC, 3, true);
            }
            else if (boostTypeUnlocked == BoostType.Bomb)
            {
                gamePlayController.gamePaused = true;
                PlayTutorialAnimation(PrefabNames.BOMB, 2, true);
            }
            else if (boostTypeUnlocked == BoostType.PeekUp)
            {
                gamePlayController.gamePaused = true;
                PlayTutorialAnimation(PrefabNames.PEEK, 4, true);
            }
            else if (boostTypeUnlocked == BoostType.Fireball)
            {
                gamePlayController.gamePaused = true;
                SpawnAnimatedTutorial(PrefabNames.FIREBALL);
            }
            else if (boostTypeUnlocked == BoostType.Snake)
            {
                gamePlayController.gamePaused = true;
                SpawnAnimatedTutorial(PrefabNames.SNAKE);
            }
            else
            {
                // With no boost, the first entry whose Level equals the current level fills and
                // shows the card; later matches are ignored.
                foreach (NewBall newBall in UnlockManager.Instance.newBalls)
                {
                    if (newBall.Level == GlobalData.GetCurrentLevel())
                    {
                        Set(newBall);
                        Show();
                        return;
                    }
                }

                // No help applies to this level, so the helper removes itself, which also fires
                // the stored callback.
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Sets the gameplay pause flag and also halts time through TimeScalor; UnPauseGame undoes
    /// both.
    /// </summary>
    void PauseGame()
    {
        gamePlayController.gamePaused = true;
        TimeScalor.Instance.StopTime();
    }

    /// <summary>
    /// Shared exit for the dismiss paths. The this != null check makes a late tween callback do
    /// nothing once the helper is gone. The final Destroy triggers OnDestroy and the callback.
    /// </summary>
    public void UnPauseGame()
    {
        if (this != null)
        {
            gamePlayController.gamePaused = false;
            TimeScalor.Instance.StartTime();
            GameplayController.Instance.ResetArrow();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Fills the card with the bubble's sprite, its help text and the localized new-ball title.
    /// </summary>
    private void Set(NewBall newBall)
    {
        icon.sprite = SpriteLoader.Instance.GetBubbleSprite(newBall.bubbleType);
        description.Set(GetBubbleHelp(newBall.bubbleType));
    
        title.Set(TextStrings.Get(rowIds.ID_NEW_BALL));
    }

    /// <summary>
    /// Fills the card for a dragon: its icon, a new-dragon title, and the help text followed by the
    /// dragon's name.
    /// </summary>
    private void Set(EnemyTheme dragon)
    {
        icon.sprite = SpriteLoader.Instance.GetDragonIcon(dragon);
        title.Set(TextStrings.Get(rowIds.ID_NEW_DRAGON));
        description.Set(TextStrings.Get(rowIds.ID_DRAGON_LEVEL_HELP) + dragon.GetName());
    }

    /// <summary>
    /// The card path uses PauseGame, so time is stopped while the card is open.
    /// </summary>
    void Show()
    {
        PauseGame();

        content.Show();
    }

    /// <summary>
    /// Plays the close animation of the first PlaneTweener under tutorialParent before unpausing.
    /// If the spawned tutorial has none, it unpauses straight away.
    /// </summary>
    public void CloseTutorial()
    {
        PlaneTweener planeTutorial = tutorialParent.GetComponentInChildren<PlaneTweener>();
        if (planeTutorial != null)
        {
            planeTutorial.Close(() =>
            {
                UnPauseGame();
            });
        }
        else
        {
            UnPauseGame();
        }
    }

    /// <summary>
    /// Dismisses the new-ball card after its close animation. Does nothing if the helper or content
    /// is already gone.
    /// </summary>
    public void Close()
    {
        if (this != null && content != null)
        {
            content.Close(() =>
            {
                UnPauseGame();
            });
        }
    }

    /// <summary>
    /// On each mouse or touch release, the point under the cursor is tested. A hit that
    /// GameplayController.CheckSwap accepts dismisses the help, so the swap gesture also closes it.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D hit = Physics2D.OverlapPoint(clickPosition);

            if (GameplayController.Instance.CheckSwap(hit))
            {
                UnPauseGame();
            }
        }
    }
}
