/*
 * Holds static level state: the current level number, the per-level config table and the
 * high-score reward grid. LoadLevelData fills the table, and it must run before the mapped-level
 * methods read it for levels 4001 and above.
 */
using System.Collections.Generic;
using Welrinor;
using UnityEngine;

public class GlobalData
{
	public static Dictionary<int, LevelConfigData> LevelConfigDataMap = new Dictionary<int, LevelConfigData>();
	/// <summary>
	/// Starts as an empty 15 by 4 grid and is replaced by LoadLevelData with the grid parsed from
	/// the config file.
	/// </summary>
	public static int[,] PointReward = new int[15, 4];

	public static bool DataLoaded = false;

	public static int GetCurrentLevel()
    {
		return Level;
    }
    
    public static int GetReportingLevel(bool isSecondWitchAttack = false)
    {
        // Second witch attacks are reported in a separate range 10000 higher, so level 42 becomes
        // 10042.
        return (Level) + (isSecondWitchAttack ? 10000 : 0);
    }
    
    public static int GetCurrentLevelMapped(bool isSecondWitchAttack)
    {
        // From level 4001 the result is the StarOneScore of the config entry keyed by the
        // reporting level, so a missing entry throws KeyNotFoundException; below 4001 the
        // reporting level itself is returned.
        if (Level >= 4001)
        {
            return LevelConfigDataMap[GetReportingLevel(isSecondWitchAttack)].StarOneScore;
        }
        
        return GetReportingLevel(isSecondWitchAttack);
    }

    static int GetCurrentLevelMapped(int level)
    {
        if (level >= 4001)
        {
            return LevelConfigDataMap[level].StarOneScore;
        }

        return level;
    }

	public static bool IsValidLevel()
	{
		return GetCurrentLevel() > 0 && GetCurrentLevel() <= BranchPairSetup.MAXLEVEL;
	}

	public static bool IsDragonLevel()
	{
		return IsDragonLevel(Level);
	}

	public static bool IsDragonWitchLevel()
	{
		return IsDragonWitchLevel(Level);
	}

	public static bool IsDragonLevel(int level)
	{
		return UnlockManager.HasInstance && UnlockManager.Instance.DragonLevels.Contains(level);

	}

	public static bool IsDragonWitchLevel(int level)
	{
		// True for every multiple of 100, such as 100 or 2500; 0 also passes.
		return level % 100 == 0;
	}

	public static void SetCurrentLevel(int lvl)
	{
		Level = lvl;
	}

	public static void LoadLevelData(bool forceRefresh = false)
	{
		// Later calls return early unless forceRefresh is set. A table shorter than MAXLEVEL is
		// only logged, and loading continues.
		if (DataLoaded && !forceRefresh)
		{
			return;
		}

		LevelConfigDataMap.Clear();

		LevelConfigDataMap = LevelsConfigDownloader.Instance.GetRawData();

		if (LevelConfigDataMap.Count < BranchPairSetup.MAXLEVEL)
		{
			WelrinorLog.Error("Invalid data. Max level = " + BranchPairSetup.MAXLEVEL + " but configured data for " + LevelConfigDataMap.Count, null);
		}

		PointReward = MyUtilities.ParseFile("MapData/config_high_score_rules", 4);

		// Level 1 is unlocked on each full load.
		LevelPlayerPrefs.SetUnlock(1);

		DataLoaded = true;
    }

    private static int Level = 1;

    public class LevelConfigData
    {
        public LevelConfigData(int level, int squirrelBirds, int balls, int starOne, int starTwo, int starThree)
        {
            Level = level;
            SquirrelBirds = squirrelBirds;
            Balls = balls;
            StarOneScore = starOne;
            StarTwoScore = starTwo;
            StarThreeScore = starThree;
        }

        public int Level { get; private set; }
        public int SquirrelBirds { get; private set; }
        public int Balls { get; private set; }
        public int StarOneScore { get; private set; }
        public int StarTwoScore { get; private set; }
        public int StarThreeScore { get; private set; }

        public override string ToString()
        {
            return string.Format("[LevelConfigData: Level={0}, SquirrelBirds={1}, Balls={2}, StarOneScore={3}, StarTwoScore={4}, StarThreeScore={5}]", Level, SquirrelBirds, Balls, StarOneScore, StarTwoScore, StarThreeScore);
        }
    }
}
