/*
 * Loads per-level tuning (star thresholds, birds and balls) from a CSV. One copy is bundled in
 * Resources and another is downloaded and cached in ObscuredPrefs. Initialize, also re-run on
 * RefreshPause, downloads when the cache is empty or the last fetch is over six hours old.
 * FileDownloaded stores non-empty text with its UTC time and asks GlobalData to reload. GetRawData
 * parses both copies, returns the one with the higher version (local wins ties), and records that
 * version in levelConfigVersion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;

public class LevelConfigFileData
{
    public int Version;
    public Dictionary<int, GlobalData.LevelConfigData> Data;

    public LevelConfigFileData()
    {
        // Version stays 0 when the file's version line is missing or unreadable. Such a cloud file
        // loses to any local version of 0 or more.
        Version = 0;
        Data = new Dictionary<int, GlobalData.LevelConfigData>();
    }
}

public class LevelsConfigDownloader : WelrinorSingleton<LevelsConfigDownloader>
{
    const int REFRESH_HOURS = 6;

    /// <summary>
    /// Declared but not read by the parser; rows are only required to reach column COL_BIRDS.
    /// </summary>
    const int EXPECTED_LENGTH = 10;

    public int levelConfigVersion;

    /// <summary>
    /// When false, GetRawData skips the cached cloud text and uses the bundled file.
    /// </summary>
    public bool CanLoadFromCloud = true;

    public const int COL_LEVEL = 0;
    const int COL_STAR1 = 1;
    const int COL_STAR2 = 2;
    const int COL_STAR3 = 3;
    const int COL_AVG_WINBALLS = 4;
    public const int COL_DIFF_CATEGORY = 5;
    const int COL_DIFF_SCORE = 6;
    const int COL_BIRDS = 7;
    const int COL_BALLS = 8;
    const int COL_RANGE = 9;

    public const string CONFIG_FILE_NAME = "GameLevelsConfig";
    const string RESOURCE_FOLDER_PATH = "MapData/";
    public const string CONFIG_FILE_EXTENSION = ".csv";
    /// <summary>
    /// Both key names end with the file name, so a different CONFIG_FILE_NAME gets its own cache
    /// and fetch date.
    /// </summary>
    const string PP_KEY = "LevelConfigKey" + CONFIG_FILE_NAME;
    const string PP_LAST_FETCH_DATE = "LevelConfigFetchDate" + CONFIG_FILE_NAME;

    // Same as filename
    public const string RESOURCE_PATH = RESOURCE_FOLDER_PATH + CONFIG_FILE_NAME;
    public const string CLOUD_PATH = "https://data.example/levels/gameconfig/" + CONFIG_FILE_NAME + CONFIG_FILE_EXTENSION;

    public void Initialize()
    {
        // A missing fetch date defaults to DateTime.MinValue, which gives a huge age and forces a
        // download. A fetch 7 hours ago also triggers one, while exactly 6 does not.
        if (string.IsNullOrEmpty(ObscuredPrefs.GetString(PP_KEY, null))
            || DateTime.UtcNow.Subtract(WelrinorPlayerPrefs.GetDate(PP_LAST_FETCH_DATE, DateTime.MinValue)).TotalHours > REFRESH_HOURS)
        {
            DownloadNow();
        }
    }

    public void DeleteCache()
    {
        // Clearing both keys makes the next Initialize download again and leaves GetRawData with
        // the local file until then.
        ObscuredPrefs.DeleteKey(PP_KEY);
        PlayerPrefs.DeleteKey(PP_LAST_FETCH_DATE);
    }

    public void DownloadNow()
    {
        DownloadText.Instance.Download(CLOUD_PATH, FileDownloaded, true);
    }

    protected override void RefreshPause()
    {
        base.RefreshPause();
        Initialize();
    }

    void FileDownloaded(string fileText)
    {
        // Empty results keep the old cache and fetch date, so the next Initialize tries again.
        if (!string.IsNullOrEmpty(fileText))
        {
            ObscuredPrefs.SetString(PP_KEY, fileText);
            WelrinorPlayerPrefs.SetDate(PP_LAST_FETCH_DATE, DateTime.UtcNow);
            GlobalData.LoadLevelData(true);
        }
    }

    public LevelConfigFileData GetRawDataLocal()
    {
        var levelConfigTextAsset = (TextAsset)Resources.Load(RESOURCE_PATH, typeof(TextAsset));
        // The bundled asset must exist. Its text goes through the same parser as the cloud copy.
        return ParseLevelConfig(levelConfigTextAsset.ToString());
    }

    public Dictionary<int, GlobalData.LevelConfigData> GetRawData()
    {
        var localLevelConfig = GetRawDataLocal();
        // This is set to the local version first, so every fallback path below leaves it correct.
        levelConfigVersion = localLevelConfig.Version;

        try
        {
            if (CanLoadFromCloud)
            {
                var levelConfigText = ObscuredPrefs.GetString(PP_KEY, string.Empty);
                if (!string.IsNullOrEmpty(levelConfigText))
                {
                    // Bad rows are caught inside the parser. Any other exception while reading the
                    // cloud copy is logged below and the local data is returned.
                    var cloudLevelConfig = ParseLevelConfig(levelConfigText);
                    WelrinorLog.Warn("Level Config Local: [" + localLevelConfig.Version + "] Cloud: " + cloudLevelConfig.Version);
                    if (localLevelConfig.Version >= cloudLevelConfig.Version)
                    {
                        return localLevelConfig.Data;
                    }
                    else
                    {
                        levelConfigVersion = cloudLevelConfig.Version;
                        return cloudLevelConfig.Data;
                    }
                }
            }
        }
        catch (Exception e)
        {
            WelrinorLog.Exception(e, this);
        }

        WelrinorLog.Info("- Reading level config data from local ---" + localLevelConfig.Version);

        return localLevelConfig.Data;
    }

    public static LevelConfigFileData ParseLevelConfig(string input)
    {
        var data = new LevelConfigFileData();
        // Splitting on both CR and LF while dropping empty entries handles CRLF endings and blank
        // lines alike.
        var lines = input.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        int fromIndex = 0;

        // Parse file version
        if (lines.Length > 0 && lines[0].StartsWith("version", StringComparison.OrdinalIgnoreCase))
        {
            fromIndex++;
            // For example, "version,12" or "Version 12" both yield 12 as tokens[1].
            var tokens = lines[0].Split(new char[] { '\t', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length < 2)
            {
                WelrinorLog.Error("Invalid Version: " + lines[0]);
            }
            else
            {
                try
                {
                    data.Version = int.Parse(tokens[1]);
                }
                catch (Exception e)
                {
                    WelrinorLog.Error("Invalid Version: " + lines[0] + ":" + e.Message);
                }
            }
        }
        else
        {
            WelrinorLog.Error("No Version found in level csv");
        }

        // A header row starting with "Level" is skipped only when it is the second line, so
        // fromIndex ends between 0 and 2.
        if (lines.Length > 1 && lines[1].StartsWith("Level", StringComparison.OrdinalIgnoreCase))
        {
            fromIndex++;
        }


        int to = lines.Length - fromIndex;
        for (int i = 0; i < to; i++)
        {
            var line = lines[i + fromIndex];
            // Empty entries are kept here, so two adjacent separators shift the columns or produce
            // an empty token. Such rows, and rows with fewer than eight tokens, throw and are
            // logged and skipped.
            var tokens = line.Split(new char[] { '\t', ',', ' ' });
            try
            {
                int level = int.Parse(tokens[COL_LEVEL]);
                int star1 = int.Parse(tokens[COL_STAR1]);
                int star2 = int.Parse(tokens[COL_STAR2]);
                int star3 = int.Parse(tokens[COL_STAR3]);
                // The average win-balls column and difficulty score are summed into the level's balls,
                // e.g. 12 plus 3 gives 15. Category, balls and range columns are not read.
                int avgWinBalls = int.Parse(tokens[COL_AVG_WINBALLS]);
                int diffScore = int.Parse(tokens[COL_DIFF_SCORE]);
                int birds = int.Parse(tokens[COL_BIRDS]);

                var levelData = new GlobalData.LevelConfigData(level, birds, avgWinBalls + diffScore, star1, star2, star3);
                // If two rows carry the same level number, the later row overwrites the earlier
                // one.
                data.Data[level] = levelData;
            }
            catch (Exception e)
            {
                Debug.LogError("Invalid level config row: " + tokens.ToWelrinorString() + " : " + e.Message);
            }
        }
        return data;
    }
}
