/*
 * Counts the balls shot during one level and reports the level's start and end to analytics.
 * LevelStarted must come first because it resets the count and records the level; both it and
 * LevelFinished skip reporting for levels outside 1 to 5000. Firebase receives every finish, while
 * Google Analytics receives a sampled share that grows with the level number, except that level-up
 * wins are always sent.
 */
using Welrinor;

public class LevelPlayMonitor : WelrinorSingleton<LevelPlayMonitor>
{
    const string CATEGORY = "LevelMonitor";

    const int BOOST_BALLS_ADDITION = 3;

    int myBallCount;

    int myLevelNum;

    public void LevelStarted(int level)
    {
		myBallCount = 0;
        myLevelNum = level;

        if (!IsValidLevel(myLevelNum))
        {
            WelrinorLog.Error("LevelStarted: Invalid level: " + level);
            return;
        }
        LocalAnalytics.Instance.ReportLevelPlay(level);
        WelrinorFirebaseAnalytics.SendLevelStartHit(level);
    }

    bool IsValidLevel(int level)
    {
        return level >= 1 && level <= 5000;
    }

    /// <summary>
    /// Percentage by level bracket: 1-10 gives 10, 11-25 gives 25, 26-50 gives 50, 51-100 gives 75,
    /// and above that 100. Level 30 therefore gives 50.
    /// </summary>
    float GetSamplingPercent()
    {
        int level = myLevelNum;
        if (level >= 1 && level <= 10)
        {
            return 10;
        }
        else if (level <= 25)
        {
            return 25;
        }
        else if (level <= 50)
        {
            return 50;
        }
        else if (level <= 100)
        {
            return 75;
        }
        else
        {
            return 100;
        }

    }
    public void LevelFinished(bool won, bool usedLevelUp, int score)
    {
        if (!IsValidLevel(myLevelNum))
        {
            WelrinorLog.Error("LevelFinished: Invalid level: " + myLevelNum);
            return;
        }
        // The category is Lose, Win, or LevelUp for a win that used level-up; the star count comes
        // from the final score.
        string category = "Lose";
		if (won)
        {
			category = "Win";
            if (usedLevelUp) category = "LevelUp";
        }
		WelrinorFirebaseAnalytics.SendLevelMonitorHit(myLevelNum, myBallCount, score, category, LevelPlayerPrefs.GetStar(myLevelNum, score));

        string levelStr = myLevelNum.ToLevelString();
        string label = "Game-" + levelStr;

        // Finishes without level-up return here unless
        // WelrinorRandom.getRandomWeightageBool(GetSamplingPercent()) is true.
        if (usedLevelUp == false && !WelrinorRandom.getRandomWeightageBool(GetSamplingPercent()))
        {
            return;
        }

        if (won && usedLevelUp == false)
        {
            WelrinorGoogleAnalytics.Client.SendEventHit(CATEGORY, "Win", levelStr, myBallCount, screenName: label);
        }
        else if (won && usedLevelUp == true)
        {
            // Level-up wins send -1 instead of the ball count.
            WelrinorGoogleAnalytics.Client.SendEventHit(CATEGORY, "LevelUp", levelStr, -1, screenName: label);
        }
        else //lose
        {
            WelrinorGoogleAnalytics.Client.SendEventHit(CATEGORY, "Lose", levelStr, myBallCount, screenName: label);
        }
    }

    public void BallShooted()
    {
        myBallCount++;
    }

    /// <summary>
    /// Boost balls are added to the shot count.
    /// </summary>
    public void BoostUsed(int balls)
    {
        myBallCount += balls;
    }
}
