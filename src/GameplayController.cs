using System.Collections.Generic;
using Welrinor;

/// <summary>
/// The state of the level being played: started, ended or paused, whether touches shoot, the shots left
/// and the bubble waiting to be loaded.
/// </summary>
public class GameplayController : WelrinorSingletonScene<GameplayController>
{
    public bool gameStarted;
    public bool gameEnded;
    public bool gamePaused;
    public bool isBossDeathAnimationStart;

    /// <summary>
    /// The bubble ready to shoot, the one waiting after it, and the aiming line.
    /// </summary>
    public Bubble _loadedBubble;
    public Bubble _waitingBubble;
    public ArrowController _shootArrow;

    /// <summary>
    /// The board has been built and the first bubbles loaded.
    /// </summary>
    public bool allLoadingDone;

    /// <summary>
    /// The boost of the loaded and of the waiting bubble, or -1 for a plain colour bubble.
    /// </summary>
    private int loadedBoost = -1;
    private int waitingBoost = -1;

    private bool doubleScore;
    private bool bonusWaitingBubble;

    /// <summary>
    /// The peek boost was used: set by AwardPeekUp and never cleared, so the boost is refused again
    /// until the game scene is loaded anew.
    /// </summary>
    public bool IsPeeking { get; private set; }

    /// <summary>
    /// The shots really left to play.
    /// </summary>
    public int RealRemain
    {
        get { return RemainBubbleShoot; }
    }

    public bool IsGameTouchActive { get; set; } = true;

    public int RemainBubbleShoot { get; set; }

    /// <summary>
    /// The shots a level-up keeps the player at: a full level's worth.
    /// </summary>
    public int LevelUpMinBalls { get; private set; }

    /// <summary>
    /// The level is over and the next one is open.
    /// </summary>
    public bool CanPlayNextLevel
    {
        get { return gameEnded && LevelPlayerPrefs.GetUnlock(GlobalData.GetCurrentLevel() + 1); }
    }

    public void AddMoreBall(int count)
    {
        RemainBubbleShoot += count;
    }

    /// <summary>
    /// The level starts once the game scene has started: the shots of the level's config, then the parts
    /// that wait for the start, each where the scene holds it.
    /// </summary>
    private void Start()
    {
        int level = GlobalData.GetCurrentLevel();
        RefreshLevelUpMinBalls();
        RemainBubbleShoot = LevelUpMinBalls;
        allLoadingDone = true;
        gameStarted = true;
        LevelPlayMonitor.Instance.LevelStarted(level);
        BoostManager.Instance.LevelStarted();
        LevelUpMonitor.Instance.LevelStarted(level);
        NewBallHelper help = FindObjectOfType<NewBallHelper>();
        if (help != null)
        {
            help.ShowLevelHelp();
        }
        if (GameplayAnimReporter.HasInstance)
        {
            GameplayAnimReporter.Instance.Report(actor => actor.GameStarting());
        }
    }

    /// <summary>
    /// Play goes on after a lost level was continued.
    /// </summary>
    public void GameContinued()
    {
        gameEnded = false;
        GameplayAnimReporter.Instance.Report(actor => actor.Continue());
    }

    /// <summary>
    /// The player did not continue: the level is lost for good, reported with a score of 0, and the game
    /// scene's lose menu opens.
    /// </summary>
    public void GameOverAfterContinue()
    {
        gameEnded = true;
        GameplayAnimReporter.Instance.Report(actor => actor.GameOver());
        LevelPlayMonitor.Instance.LevelFinished(false, LevelSelectController.UsingLevelUp, 0);
        GameSceneController scene = FindObjectOfType<GameSceneController>();
        if (scene != null)
        {
            scene.LoseMenu.SetActive(true);
        }
    }

    /// <summary>
    /// Turns the aiming line back to the loaded bubble's colour.
    /// </summary>
    public void ResetArrow()
    {
        if (_shootArrow != null && _loadedBubble != null)
        {
            _shootArrow.UpdateDotColor(_loadedBubble.color);
        }
    }

    /// <summary>
    /// A tap on the loaded or the waiting bubble swaps their colours.
    /// </summary>
    public bool CheckSwap(UnityEngine.Collider2D hit)
    {
        if (hit == null || _loadedBubble == null || _waitingBubble == null
            || (hit.gameObject != _loadedBubble.gameObject && hit.gameObject != _waitingBubble.gameObject))
        {
            return false;
        }
        Colors.ColorType loaded = _loadedBubble.color;
        _loadedBubble.SetBubbleColor(_waitingBubble.color);
        _waitingBubble.SetBubbleColor(loaded);
        ResetArrow();
        return true;
    }

    public bool IsGameActive()
    {
        return gameStarted && !gameEnded;
    }

    public bool IsGameTouchable()
    {
        return IsGameActive() && IsGameTouchActive && !gamePaused;
    }

    public void RefreshLevelUpMinBalls()
    {
        GlobalData.LevelConfigData config;
        GlobalData.LevelConfigDataMap.TryGetValue(GlobalData.GetCurrentLevel(), out config);
        LevelUpMinBalls = config != null ? config.Balls : RemainBubbleShoot;
    }

    public bool HasWaitingBoostBall(List<int> boosts)
    {
        return boosts.Contains(waitingBoost);
    }

    public void ConvertWaitingToBoostBubble(int boost)
    {
        waitingBoost = boost;
    }

    public bool HasLoadedBubble()
    {
        return _loadedBubble != null;
    }

    public UnityEngine.Vector3 GetLoadedBubblePos()
    {
        return HasLoadedBubble() ? _loadedBubble.transform.position : transform.position;
    }

    public bool HasLoadedBoostBall(int boost)
    {
        return loadedBoost == boost;
    }

    public void ConvertToBoostBubble(int boost)
    {
        loadedBoost = boost;
    }

    public void AwardPeekUp()
    {
        IsPeeking = true;
    }

    public bool HasDoubleScore()
    {
        return doubleScore;
    }

    public void ActivateDoubleScoreBoost()
    {
        doubleScore = true;
    }

    public bool CanAwardBonusWaitingBubble()
    {
        return !bonusWaitingBubble;
    }

    /// <summary>
    /// A third bubble waits in line.
    /// </summary>
    public void ActivateBonusWaitingBubbleBoost()
    {
        bonusWaitingBubble = true;
    }

    public void ActivatePlusBallsBoost()
    {
        AddMoreBall(AppConfig.PLUS_BALLS_BOOST_BALLS);
    }
}
