/// <summary>
/// The level's shared state, written and read by the HUD, the camera, the detectors and the menus.
/// </summary>
public static class Variables
{
    public static bool hintActive;
    public static int areaID;
    public static int selectedChallengeID;
    public static int currentChallengeArea;

    /// <summary>
    /// The prey left to kill in this level.
    /// </summary>
    public static int currentMissionCount;

    public static bool isPaused;
    public static bool questSuccessful;
    public static bool isPlayerHealthBarShowing;
    public static bool isEnemyHealthBarShowing;
    public static bool isWhaleArea;
    public static bool isSitArea;
    public static bool isSleepArea;
    public static int rateCount;
    public static float cameraDistance = 5f;
}
