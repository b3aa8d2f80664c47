using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's level afresh, as a new player with a saved-progress file of the tests' own,
/// and plays it through the example's commands.
/// </summary>
static class Play
{
    public static void Load(int levelNumber = 0)
    {
        EngineHost.Reset();
        EngineHost.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "PlayerPrefs.txt");
        UserPrefs.fireSpellCounter = 3;
        UserPrefs.thunderSpellCounter = 3;
        UserPrefs.totalScore = 0;
        UserPrefs.totalCoins = 0;
        UserPrefs.totalGems = 0;
        UserPrefs.currentCameraControl = 1;
        UserPrefs.canRecord = false;
        UserPrefs.isSound = true;
        UserPrefs.isRatesUS = false;
        Variables.areaID = 0;
        Variables.selectedChallengeID = 0;
        Variables.currentChallengeArea = 0;
        Variables.isWhaleArea = false;
        Variables.rateCount = 0;
        Variables.cameraDistance = 5f;
        MountainLionLevel.Register();
        MountainLionLevel.Load(levelNumber);
    }

    /// <summary>
    /// Runs the example's commands; each must be understood, and no script may fail on them.
    /// </summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            string reply = Program.Execute(line);
            Assert.True(reply == null || reply.StartsWith("state="), line + ": " + reply);
            Assert.Empty(EngineHost.Exceptions);
            Assert.Empty(EngineHost.Errors);
        }
    }

    /// <summary>
    /// Opens the attack window and reports the prey in the detector's trigger.
    /// </summary>
    public static void Kill(string prey)
    {
        Do("send HUD SimpleAttack", "send Detector OnTriggerStay " + prey);
    }

    public static T Get<T>(string objectName) where T : Component
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }

    public static GameManager.GameState State
    {
        get { return SingeltonBase<GameManager>.Instance.GetCurrentGameState(); }
    }
}
