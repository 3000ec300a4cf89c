/*
 * Permutes level content within fixed batches of level numbers at edit time. Start walks levels
 * 101 to 1500 in batches of 50. For each batch, FixIt builds a random one-to-one map over the
 * levels that are not dragon-witch levels. Each such level then takes the config row and level
 * file of its mapped partner but keeps its own number. Dragon-witch levels and the CSV header row
 * stay in place, and with isDryRun set only logs are produced.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;

public class EditorLevelShuffle : MonoBehaviour {

    private static string FOLDER =  "/Bubble Shooter Original/Resources/MapData/";
    private static string CONFIG_FILE = FOLDER + "GameLevelsConfig.csv";
    private static string LEVEL_FILE_PRE = FOLDER + "Levels/config_level_data_{0}.txt";

    public bool isDryRun = true;
    int minLevel = 101;
    int maxLevel = 1500;
    int batchSize = 50;

    void Awake() {
        // The static paths are rebuilt here with Application.dataPath in front, so they are
        // absolute before Start reads any file.
        FOLDER = Application.dataPath + "/Bubble Shooter Original/Resources/MapData/";
        CONFIG_FILE = FOLDER + "GameLevelsConfig.csv";
        LEVEL_FILE_PRE = FOLDER + "Levels/config_level_data_{0}.txt";
    }

    void Start () {

        int start = minLevel;
        
        while (start <= maxLevel)
        {
            // Batches run 101..150, 151..200 and so on up to 1451..1500, with the last one clamped
            // to maxLevel. A one-level batch (start == end) is skipped.
            int end = Mathf.Min(start + batchSize - 1, maxLevel);
            if (start < end)
            {
                FixIt(start, end);
            }
            start = end + 1;
        }
        Debug.LogWarning("---- Done -----");
	}

    int GetLevel(string line) {
        try {
            // The level number is the first comma-separated field. Unparsable lines, such as blank
            // ones, give 0, which FixIt treats as out of range.
            return int.Parse(line.Split(",".ToCharArray())[0]);
        } catch(Exception e) {
            
            Debug.LogWarning("Cannot find level: " + line);
            return 0;
        }
    }
    
    private void FixIt(int start, int end)
    {
        List<int> allLevels = new List<int>();
        for (int i = start; i <= end; i++)
        {
            if (i > 0 && !GlobalData.IsDragonWitchLevel(i)) {
                allLevels.Add(i);
            }
        }
        
        List<int> levels = new List<int>(allLevels);
        levels.Shuffle();

        Debug.LogWarning("Shuffling [" + start + " , " + end + "]  = " + allLevels.ToWelrinorString());

        Dictionary<int, int> levelShuffleMap = new Dictionary<int, int>();
        for (int i = 0; i < allLevels.Count; i++)
        {
            levelShuffleMap[allLevels[i]] = levels[i];
        }

        Debug.LogWarning(levelShuffleMap.ToWelrinorString());

        string[] data = File.ReadAllLines(CONFIG_FILE);
        Dictionary<int, string> existing = new Dictionary<int, string>();
        // Row 0 is the CSV header, so reading starts at 1. If two rows share a level number, the
        // later row wins.
        for (int i = 1; i < data.Length; i++) {
            existing[GetLevel(data[i])] = data[i];
        }

        Dictionary<int, string> allLevelFiles = new Dictionary<int, string>();
        for (int i = start; i <= end; i++)
        {
            // Every level file of the batch is read before any write. A file overwritten earlier
            // in the loop is therefore still copied with its original content.
            allLevelFiles.Add(i, File.ReadAllText(string.Format(LEVEL_FILE_PRE, i)));
        }

        string[] shuffledData = data.Clone() as string[];
        for (int i = 1; i < shuffledData.Length; i++)
        {
            int level = GetLevel(shuffledData[i]);
            if (level > 0 && start <= level && level <= end && !GlobalData.IsDragonWitchLevel(level))
            {
                Debug.Log(" [" +level + "] Processing level: " + shuffledData[i]);

               

                if (!levelShuffleMap.ContainsKey(level)) {
                    Debug.LogError("Cannot find level in levelShuffleMap: " + level);
                }
                int shuffledLevel = levelShuffleMap[level];
                if (shuffledLevel == level) {
                    continue;
                }
                Debug.Log("Replacing Level [" + level + "] with [" + shuffledLevel +"]");

                if (!existing.ContainsKey(shuffledLevel)) {
                    Debug.LogError("Cannot find level in existing config: " + shuffledLevel);
                }
                shuffledData[i] = existing[shuffledLevel];

                if (!shuffledData[i].StartsWith(shuffledLevel.ToString())) {
                    Debug.LogError("Newline = " + shuffledData[i] +" must start with : " + shuffledLevel);
                }
                // Keeps the partner's row but puts this level's number back in front. For example,
                // if 120 maps to 137, the row "137,..." becomes "120,...".
                shuffledData[i] = level + shuffledData[i].Substring(shuffledLevel.ToString().Length);

                if (!isDryRun) {
                    File.WriteAllText(string.Format(LEVEL_FILE_PRE,level), allLevelFiles[shuffledLevel]);
                }
            }
        }


        if (!isDryRun) {
            File.WriteAllLines(CONFIG_FILE, shuffledData);
        }
    }
}
