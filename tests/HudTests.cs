/*
 * Drives a loaded level through Play's command strings and checks how the HUD responds: the
 * challenge timer's countdown, pause and success paths, the pause, camera, reset and run buttons,
 * and the tutorial prompts of the first two levels. Each test starts with Play.Load, which resets
 * the shared static prefs and variables, so no test depends on what an earlier one left behind.
 * Play.Do also fails a test on any script exception or logged error along the way.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The HUD's buttons, timed challenges and tutorial prompts.
/// </summary>
public class HudTests
{
    [Fact]
    public void TimedChallengeCountsDownAndFailsWhenTimeRunsOut()
    {
        Play.Load();
        // Play.Load leaves selectedChallengeID at 0. The label reads 0:59 after 0.1 s and 0:00
        // after 59 s more, which points to a 60-second limit whose remaining seconds are shown
        // rounded down (59.9 shows as 0:59).
        Play.Do("send HUD setChallengeTimer", "wait 0.1");
        Assert.Equal("0:59", Play.Get<Text>("lbl_TimeHUD").text);
        Play.Do("wait 59");
        Assert.Equal("0:00", Play.Get<Text>("lbl_TimeHUD").text);
        // At 0:00 the failure has not fired yet. Only the extra second below crosses the limit and
        // brings up the quest pick panel.
        Assert.Null(GameObject.Find("QuestPickPanel(Clone)"));
        Play.Do("wait 1");

        Assert.NotNull(GameObject.Find("QuestPickPanel(Clone)"));
        Assert.Equal(0f, Play.Get<CanvasGroup>("bg_Time").alpha);
        Assert.False(Variables.questSuccessful);
        Assert.True(SingletonForScripts<ChallengeManager>.Instance.challengesOffered);
        Assert.Contains("GamePlay:LevelFailed0", SingeltonBase<GAManager>.Instance.designEvents);
    }

    [Fact]
    public void EverySecondFailedChallengeShowsALevelEndAd()
    {
        Play.Load();
        // Each run waits 61 s, so each challenge passes its 60 s limit. The first failure asks for
        // no level-end ad and the second asks once, so the count goes from 0 to 1.
        Play.Do("send HUD setChallengeTimer", "wait 61");
        Assert.Equal(0, SingeltonBase<AdsManager>.Instance.levelEndAdsAsked);
        Play.Do("send HUD setChallengeTimer", "wait 61");
        Assert.Equal(1, SingeltonBase<AdsManager>.Instance.levelEndAdsAsked);
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsAndStandsStillWhilePaused()
    {
        Play.Load();
        // Challenge 1 has a longer limit. After 0.1 s the label reads 1:14, so the limit is 75 s
        // (74.9 rounded down). The 3 s spent paused leave that readout unchanged.
        Variables.selectedChallengeID = 1;
        Play.Do("send HUD setChallengeTimer", "wait 0.1", "send HUD OnPauseClick", "wait 3");
        Assert.Equal("1:14", Play.Get<Text>("lbl_TimeHUD").text);
    }

    [Fact]
    public void ChallengeSuccessStopsTheTimerAndGrantsTheTableRewards()
    {
        Play.Load();
        // Area 8 with challenge 1 yields the rewards checked below: 250 coins, 5 gems and a score
        // of 500. The score must also be written to PlayerPrefs.
        Variables.currentChallengeArea = 8;
        Variables.selectedChallengeID = 1;
        Play.Do("send HUD setChallengeTimer", "wait 0.1", "send HUD StopTimerOnSuccess", "wait 2");

        // Child 1 of the completion panel holds the reward entries. Each count label is the first
        // child of its coins or gems entry.
        Transform rewards = GameObject.Find("QuestComplete(Clone)").transform.GetChild(1);
        Assert.Equal("250", rewards.FindChild("coins").GetChild(0).GetComponent<Text>().text);
        Assert.Equal("5", rewards.FindChild("gems").GetChild(0).GetComponent<Text>().text);
        Assert.Equal(500, UserPrefs.totalScore);
        Assert.Equal(250, UserPrefs.totalCoins);
        Assert.Equal(5, UserPrefs.totalGems);
        Assert.Equal(500, PlayerPrefs.GetInt("totalScore"));
        // A wait of 200 s is far past any limit seen here, so a timer still running would have
        // failed the challenge and opened the pick panel.
        Play.Do("wait 200");
        Assert.Null(GameObject.Find("QuestPickPanel(Clone)"));
        Assert.True(Variables.questSuccessful);
    }

    [Fact]
    public void PauseStopsThePlayerAndAsksForAnAd()
    {
        Play.Load();
        // Vertical input is still held after the pause click. A player still at z = 0 one second
        // later shows that pausing stops movement, not just the clock.
        Play.Do("wait 0.1", "send HUD OnPauseClick", "axis Vertical 1", "wait 1");

        Assert.Equal(GameManager.GameState.PAUSEMENU, Play.State);
        Assert.True(Variables.isPaused);
        Assert.Equal(0f, GameObject.FindWithTag("Player").transform.position.z);
        Assert.Equal(1, SingeltonBase<AdsManager>.Instance.adsAsked);
        Assert.Equal("BUTTONCLICKSOUND", SingeltonBase<SoundManager>.Instance.effectSource.clip.name);
    }

    [Fact]
    public void CameraButtonCyclesTheEightModes()
    {
        Play.Load();
        // Play.Load starts at camera mode 1. One click moves to mode 2, whose follow height is
        // 2.5.
        Play.Do("wait 0.1", "send HUD OnCameraBtnClick");
        Assert.Equal(2, UserPrefs.currentCameraControl);
        Assert.Equal(2.5f, Play.Get<SmoothFollow>("MainCamera").height);

        // From the last mode, 8, a click wraps round to mode 1 with height 2.
        UserPrefs.currentCameraControl = 8;
        Play.Do("send HUD OnCameraBtnClick");
        Assert.Equal(1, UserPrefs.currentCameraControl);
        Assert.Equal(2f, Play.Get<SmoothFollow>("MainCamera").height);
    }

    [Fact]
    public void ResetLoadsTheLevelAfresh()
    {
        Play.Load();
        Play.Do("wait 5");
        Play.Kill("Deer");
        GameObject oldHud = GameObject.Find("HUD");
        Play.Do("send HUD OnResetClick", "wait 0.1");

        // Compared with == rather than Assert.Null, because a destroyed Unity object only equals
        // null through Unity's overloaded operator.
        Assert.True(oldHud == null);
        // The reset comes after a kill, so the fresh level must show all 5 prey again.
        Assert.Equal("5", Play.Get<Text>("lbl_PreyCount").text);
        Assert.Equal(GameManager.GameState.GAMEPLAY, Play.State);
    }

    [Fact]
    public void ButtonPressedRightAfterTheLevelLoadsOrResetsStartsTheRun()
    {
        Play.Load();
        // No wait comes before the click, so the run must start on the very frame the level loads.
        // After one second of running the bar reads 0.9, so it drains by about 0.1 per second.
        Play.Do("send HUD OnRunBtnClick", "wait 1");
        Assert.Equal(0.9f, Play.Get<Image>("bar_RunFill").fillAmount, 2);
        Play.Do("send HUD OnResetClick", "send HUD OnRunBtnClick", "wait 1");
        Assert.Equal(0.9f, Play.Get<Image>("bar_RunFill").fillAmount, 2);
    }

    [Fact]
    public void FirstLevelPromptsAttackThenJumpOnTheFirstPrey()
    {
        // Level 0 is the first-level tutorial. There is no Chase To Kill prompt at load. The first
        // prey entering the detector shows the attack prompt, which gives way to the jump prompt
        // after 2.6 s, and a second prey clears both.
        Play.Load(0);
        Assert.Null(GameObject.Find("ChaseToKill"));
        Play.Do("wait 5", "send Detector OnTriggerEnter Deer");
        Assert.True(Play.Get<Image>("AttackNowImage").enabled);
        Play.Do("wait 2.6");
        Assert.False(Play.Get<Image>("AttackNowImage").enabled);
        Assert.True(Play.Get<Text>("JumpNowText").enabled);
        Play.Do("wait 2.6", "send Detector OnTriggerEnter SHEEP");
        Assert.False(Play.Get<Text>("JumpNowText").enabled);
        Assert.False(Play.Get<Image>("AttackNowImage").enabled);
    }

    [Fact]
    public void SecondLevelShowsTheRadarPromptAndChaseToKillOnce()
    {
        // Level 1 shows the radar prompt about 2 s in, with the camera's Radar switched on, and
        // hides the prompt 2.5 s later.
        Play.Load(1);
        Assert.Null(GameObject.Find("JoystickPopup"));
        Play.Do("wait 2.1");
        Assert.True(Play.Get<Image>("RadarImage").enabled);
        Assert.True(Play.Get<Radar>("MainCamera").enabled);
        Play.Do("wait 2.5");
        Assert.False(Play.Get<Image>("RadarImage").enabled);

        // Pressing run dismisses Chase To Kill, and a later prey does not bring it back.
        // Assert.Single checks that the tutorial event was sent exactly once.
        Play.Do("wait 1", "send Detector OnTriggerEnter Male");
        Assert.Equal("Chase To Kill", GameObject.Find("ChaseToKill").transform.GetChild(0).GetComponent<Text>().text);
        Play.Do("send HUD OnRunBtnClick");
        Assert.False(Play.Get<Image>("ChaseToKill").enabled);
        Play.Do("send Detector OnTriggerEnter ArmyMan");
        Assert.False(Play.Get<Image>("ChaseToKill").enabled);
        Assert.Single(SingeltonBase<GAManager>.Instance.designEvents, "Tutorial:ChaseEnabled");
    }
}
