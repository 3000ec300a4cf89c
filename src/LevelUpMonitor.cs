/*
 * Counts how many times each level has been started and derives level-up eligibility and bonus
 * balls from that count. The map is stored as JSON under an ObscuredPrefs key. Initialize must run
 * first: it writes an empty map when the key is missing, then reads the stored one. LevelStarted
 * increments and saves on every call. CheckLevelUpPopup and GetExtraBalls read only the in-memory
 * map.
 */
using UnityEngine;
using Welrinor;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System;

public class LevelUpMonitor : WelrinorSingleton<LevelUpMonitor> {
		private const string PP_KEY = "LevelMonitorKey";

	    private Dictionary<int, int> levelToPlayCountMap = new Dictionary<int, int>();

		public void Initialize() {
		    if (!ObscuredPrefs.HasKey(PP_KEY)) {
		        levelToPlayCountMap = new Dictionary<int, int>();
		        this.SaveMap();
		    }
		    this.ReadMap();
		}

		public void LevelStarted(int levelNum) {
		    if (levelToPlayCountMap.ContainsKey(levelNum)) {
		        levelToPlayCountMap[levelNum]++;
		    } else {
		        // A level seen for the first time starts at 1.
		        levelToPlayCountMap.Add(levelNum, 1);
		    }
		    this.SaveMap();
		}
    
    
    public bool CheckLevelUpPopup(int levelNum) {
			var canLevelUp = false;
			int minimumPlayCountToShowLevelUp = 3;
			// The threshold falls with level: 3 plays up to level 30, 2 up to 100, and 1 beyond.
			// For example, level 50 played twice qualifies.
			if (levelNum <= 30) {
				minimumPlayCountToShowLevelUp = Math.Min(minimumPlayCountToShowLevelUp, 3);
			} else if (levelNum <= 100) {
				minimumPlayCountToShowLevelUp = Math.Min(minimumPlayCountToShowLevelUp, 2);
			} else {
				minimumPlayCountToShowLevelUp = Math.Min(minimumPlayCountToShowLevelUp, 1);
			}

			var dolarsSpent = LocalAnalytics.Instance.GetDollarsInAppPurchase();
			// A player who has spent 5 or more dollars needs only one play on any level.
			if (dolarsSpent >= 5) {
				minimumPlayCountToShowLevelUp = Math.Min(minimumPlayCountToShowLevelUp, 1);
			}

		    var playCount = this.GetPlayCount(levelNum);
			canLevelUp = playCount >= minimumPlayCountToShowLevelUp;
			if (canLevelUp) {
				WelrinorLog.Info("Will show level up now as user have played : " + playCount);
		    }
		    return canLevelUp;
		}

		public int GetPlayCount(int levelNum) {
		    // Levels never started report 0 plays, which gives 0 bonus balls and fails every popup
		    // threshold.
		    if (levelToPlayCountMap.ContainsKey(levelNum)) {
		        return levelToPlayCountMap[levelNum];
		    } else {
		        return 0;
		    }
		}

		public int GetExtraBalls(int level) {
		    var playCount = this.GetPlayCount(level);
		    return this.GetBonusBalls(playCount);
		}

		private int GetBonusBalls(int playCount) {
		    var numBalls = 5;
		    var totalBallsToAdd = 0;

		    // Tiers add up cumulatively in steps of 5 balls. For example, 20 plays gives 5+5+5+10
		    // = 25 balls.
		    if (playCount >= 4) {
		        totalBallsToAdd += 1*numBalls;
		    }

		    if (playCount >= 8) {
		        totalBallsToAdd += 1*numBalls;
		    }

		    if (playCount >= 13) {
		        totalBallsToAdd += 1*numBalls;
		    }

		    if (playCount >= 18) {
		        totalBallsToAdd += 2*numBalls;
		    }

		    if (playCount >= 25) {
		        totalBallsToAdd += 2*numBalls;
		    }

		    if (playCount >= 33) {
		        totalBallsToAdd += 2*numBalls;
		    }

		    if (playCount >= 40) {
		        var playsSince40 = playCount - 40;

		        // From 40 plays on, 5 more balls are added per started block of ten. 40 plays
		        // gives 45+5 = 50, and 55 plays gives 45+(1+1)*5 = 55.
		        totalBallsToAdd += (1 + (playsSince40 / 10)) * numBalls;
		    }
        WelrinorLog.Info("LevelUpMonitor:Player stuck PlayCount = "+playCount+" Awarding: "+ totalBallsToAdd);
        
            
		    return totalBallsToAdd;
		}

		void ReadMap() {
		    if (ObscuredPrefs.HasKey(PP_KEY)) {
		        // The stored map replaces the in-memory one entirely.
		        levelToPlayCountMap = WelrinorJsonConvert.DeserializeObject<Dictionary<int, int>>(ObscuredPrefs.GetString(PP_KEY), null);
		    }
		}

		void SaveMap() {
		    ObscuredPrefs.SetString(PP_KEY, WelrinorJsonConvert.SerializeObject(levelToPlayCountMap, string.Empty));
		}
	}
