using UnityEngine;

/// <summary>
/// The player's saved progress and settings. They are read from PlayerPrefs when first used, and
/// Save keeps them there, so the next run reads them back.
/// </summary>
public static class UserPrefs
{
    // A new player starts with three of each spell, sound on and the first camera mode.
    public static int fireSpellCounter = PlayerPrefs.GetInt("fireSpellCounter", 3);
    public static int thunderSpellCounter = PlayerPrefs.GetInt("thunderSpellCounter", 3);
    public static int totalScore = PlayerPrefs.GetInt("totalScore", 0);
    public static int totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
    public static int totalGems = PlayerPrefs.GetInt("totalGems", 0);
    public static int currentLevel = PlayerPrefs.GetInt("currentLevel", 0);
    public static int currentCameraControl = PlayerPrefs.GetInt("currentCameraControl", 1);
    public static bool canRecord = PlayerPrefs.GetInt("canRecord", 0) == 1;
    public static bool isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
    public static bool isRatesUS = PlayerPrefs.GetInt("isRatesUS", 0) == 1;

    public static void Save()
    {
        PlayerPrefs.SetInt("fireSpellCounter", fireSpellCounter);
        PlayerPrefs.SetInt("thunderSpellCounter", thunderSpellCounter);
        PlayerPrefs.SetInt("totalScore", totalScore);
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        PlayerPrefs.SetInt("totalGems", totalGems);
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        PlayerPrefs.SetInt("currentCameraControl", currentCameraControl);
        PlayerPrefs.SetInt("canRecord", canRecord ? 1 : 0);
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("isRatesUS", isRatesUS ? 1 : 0);
        PlayerPrefs.Save();
    }
}
