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

    /// <summary>
    /// The boost of the waiting bubble, or -1 for a plain colour bubble.
    /// </summary>
    private int waitingBoost = -1;

    public bool IsGameTouchActive { get; set; } = true;

    public int RemainBubbleShoot { get; set; }

    /// <summary>
    /// The shots a level-up keeps the player at: a full level's worth.
    /// </summary>
    public int LevelUpMinBalls { get; private set; }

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
}
