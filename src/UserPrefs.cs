using UnityEngine;

/// <summary>
/// The player's settings and progress. Loaded from PlayerPrefs once, written back by Save.
/// </summary>
public static class UserPrefs
{
    // Build setting, not saved: store links go to Amazon instead of Google Play.
    public static bool isAmazonBuild = false;

    public static int currentLevel;
    // 1-based; unlockLevelsArrays holds one entry per episode.
    public static int currentEpisode;
    public static int[] unlockLevelsArrays;
    public static int totalCoins;
    public static bool isSound;
    public static bool isMusic;
    public static bool isTutorialFinished;
    public static bool isRatesUS;

    private const int EPISODES = 3;

    static UserPrefs()
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
        currentEpisode = PlayerPrefs.GetInt("CurrentEpisode", 1);
        unlockLevelsArrays = new int[EPISODES];
        for (int i = 0; i < EPISODES; i++)
        {
            // Each episode starts with its first level open.
            unlockLevelsArrays[i] = PlayerPrefs.GetInt("UnlockLevels" + (i + 1), 1);
        }
        totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        isSound = PlayerPrefs.GetInt("IsSound", 1) == 1;
        isMusic = PlayerPrefs.GetInt("IsMusic", 1) == 1;
        isTutorialFinished = PlayerPrefs.GetInt("IsTutorialFinished", 0) == 1;
        isRatesUS = PlayerPrefs.GetInt("IsRatesUS", 0) == 1;
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        PlayerPrefs.SetInt("CurrentEpisode", currentEpisode);
        for (int i = 0; i < unlockLevelsArrays.Length; i++)
        {
            PlayerPrefs.SetInt("UnlockLevels" + (i + 1), unlockLevelsArrays[i]);
        }
        PlayerPrefs.SetInt("TotalCoins", totalCoins);
        PlayerPrefs.SetInt("IsSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("IsMusic", isMusic ? 1 : 0);
        PlayerPrefs.SetInt("IsTutorialFinished", isTutorialFinished ? 1 : 0);
        PlayerPrefs.SetInt("IsRatesUS", isRatesUS ? 1 : 0);
        PlayerPrefs.Save();
    }
}
