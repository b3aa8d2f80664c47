/*
 * Plays the hunt through Play's commands: joystick walking and turning, the run button and its
 * draining bar, attacks on prey and how they are counted, carrying kills in the jaw, the stealth
 * bonus, finishing a level, and the animator state hooks. Most tests make a kill with Play.Kill,
 * which opens the attack window with SimpleAttack and then reports the prey to the detector. The
 * prey count starts at 5 in these levels, so kills count down from there.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The hunt: moving with the joystick, running, attacking prey and ending the level.
/// </summary>
public class HuntTests
{
    [Fact]
    public void JoystickWalksTurnsAndBacksThePlayerAndRunningDoublesTheStep()
    {
        Play.Load();
        Transform player = GameObject.FindWithTag("Player").transform;
        // Walking forward covers 3 units in one second. Running covers 6 more in the next second,
        // twice the walking step, so z reaches 9.
        Play.Do("axis Vertical 1", "wait 1");
        Assert.Equal(3f, player.position.z, 2);
        Play.Do("send HUD OnRunBtnClick", "wait 1");
        Assert.Equal(9f, player.position.z, 2);
        Assert.True(Play.Get<Animator>("Player").GetBool("Run"));
        // With the run switched off, backing up moves 0.625 units in a second, from 9 to 8.375,
        // and plays the Walk animation.
        Play.Do("send HUD OnRunBtnClick", "axis Vertical -1", "wait 1");
        Assert.Equal(8.375f, player.position.z, 2);
        Assert.True(Play.Get<Animator>("Player").GetBool("Walk"));
        // Horizontal input alone turns the player to a heading of 30 degrees after one second.
        Play.Do("axis Vertical 0", "axis Horizontal 1", "wait 1");
        Assert.Equal(30f, player.eulerAngles.y, 1);
    }

    [Fact]
    public void RunBarDrainsWhileRunningStopsTheRunWhenEmptyAndRegrowsAfter()
    {
        Play.Load();
        Play.Do("wait 0.1", "send HUD OnRunBtnClick", "wait 1");
        Image runBar = Play.Get<Image>("bar_RunFill");
        Assert.Equal(0.9f, runBar.fillAmount, 2);
        // The rate seen above is about 0.1 per second, so a fill of 0.031 empties in about 0.31 s,
        // inside the 0.5 s wait. An empty bar stops the run, and the bar then grows back.
        runBar.fillAmount = 0.031f;
        Play.Do("wait 0.5");
        Assert.False(Play.Get<EventHandler>("HUD").IsRun);
        float empty = runBar.fillAmount;
        Play.Do("wait 1");
        Assert.True(runBar.fillAmount > empty);
    }

    [Fact]
    public void AttackedPreyIsCountedKilledAndRemoved()
    {
        Play.Load();
        Play.Do("wait 5");
        Play.Kill("Deer");

        GameObject deer = GameObject.Find("Deer");
        Assert.Equal(4, Variables.currentMissionCount);
        Assert.Equal("4", Play.Get<Text>("lbl_PreyCount").text);
        // A killed prey is untagged, so a later detector report does not count it again: the
        // second OnTriggerStay leaves the count at 4. The deer is destroyed within 8 s.
        Assert.Equal("Untagged", deer.tag);
        Assert.True(deer.GetComponent<Animator>().GetBool("Death"));
        Assert.True(SingeltonBase<SoundManager>.Instance.effectSource.isPlaying);
        Assert.Equal("Deer", SingeltonBase<SoundManager>.Instance.effectSource.clip.name);
        Play.Do("send Detector OnTriggerStay Deer", "wait 8");
        Assert.Equal(4, Variables.currentMissionCount);
        // Compared with == because a destroyed Unity object only equals null through Unity's
        // overloaded operator.
        Assert.True(deer == null);
    }

    [Fact]
    public void PreyIsOnlyKilledWhileTheAttackWindowIsOpen()
    {
        Play.Load();
        // The window opened by SimpleAttack has closed within 1.1 s, so a prey reported after that
        // gap is not killed.
        Play.Do("wait 5", "send HUD SimpleAttack", "wait 1.1", "send Detector OnTriggerStay SHEEP");
        Assert.Equal(5, Variables.currentMissionCount);

        // OnAttackDown sets KillIt directly. A prey reported while it is set is killed, and KillIt
        // is cleared again within 1.1 s.
        Play.Do("send HUD OnAttackDown");
        Assert.True(Play.Get<NPCDetector>("Detector").KillIt);
        Play.Do("send Detector OnTriggerStay SHEEP", "wait 1.1");
        Assert.Equal(4, Variables.currentMissionCount);
        Assert.False(Play.Get<NPCDetector>("Detector").KillIt);
    }

    [Fact]
    public void KilledManIsCarriedInTheJawButADeerIsNot()
    {
        Play.Load();
        Play.Do("wait 5");
        // A killed man is parented to the jaw and is gone 8 s after the kill (5 + 3). A killed
        // deer stays under AnimalsObjects.
        Play.Kill("Male");
        Play.Do("wait 5");

        Transform jaw = GameObject.FindWithTag("Jaw").transform;
        Assert.Same(jaw, GameObject.Find("Male").transform.parent);
        Play.Do("wait 3");
        Assert.Null(GameObject.Find("Male"));
        Play.Kill("Deer");
        Play.Do("wait 5");
        Assert.Equal("AnimalsObjects", GameObject.Find("Deer").transform.parent.name);

        // A second kill before the first is carried off: each prey is carried and let go in turn.
        Play.Kill("ArmyMan");
        // The duck is killed 2 s after the army man. Six seconds after his kill he is still in the
        // jaw, and by 10 s both are gone, so the second kill does not take his place.
        Play.Do("wait 2");
        Play.Kill("Duck");
        Play.Do("wait 4");
        Assert.Same(jaw, GameObject.Find("ArmyMan").transform.parent);
        Play.Do("wait 4");
        Assert.Null(GameObject.Find("ArmyMan"));
        Assert.Null(GameObject.Find("Duck"));
    }

    [Fact]
    public void SecondGrabWithinTheStealthWindowPaysTwentyCoins()
    {
        Play.Load();
        // The stealth effect plays after the first grab. A second kill 8 s after the first still
        // falls in the window, pays 20 coins and spawns a comic effect.
        Play.Do("wait 5");
        Play.Kill("Deer");
        Play.Do("wait 5");
        Assert.True(Play.Get<ParticleSystem>("StealthEffect").isPlaying);
        Assert.Equal(0, UserPrefs.totalCoins);
        Play.Do("wait 3");
        Play.Kill("SHEEP");
        Play.Do("wait 5");
        Assert.Equal(20, UserPrefs.totalCoins);
        Assert.NotNull(GameObject.Find("ComicEffect(Clone)"));
    }

    [Fact]
    public void KillingAllPreyCompletesTheLevelWithItsReward()
    {
        Play.Load();
        Play.Do("wait 5");
        // Four kills 8 s apart bring the count from 5 to 1, so the fifth kill, the army man, ends
        // the level.
        foreach (string prey in new string[] { "Deer", "SHEEP", "Duck", "Male" })
        {
            Play.Kill(prey);
            Play.Do("wait 8");
        }
        int coins = UserPrefs.totalCoins;
        Play.Kill("ArmyMan");

        // The last kill adds exactly the level reward and saves the coin total to PlayerPrefs at
        // once. The player is disabled, the music muted, and the crocodile position takes the
        // player's z. The LEVELCOMPLETE state follows 5.5 s later.
        Assert.Equal(coins + Constants.CHALLENGE_REWARD, UserPrefs.totalCoins);
        Assert.Equal(UserPrefs.totalCoins, PlayerPrefs.GetInt("totalCoins"));
        Assert.False(Play.Get<PlayerController>("Player").enabled);
        Assert.True(SingeltonBase<SoundManager>.Instance.musicSource.mute);
        Assert.Equal(Play.Get<Transform>("Player").position.z, LoinGenration.CrocodilePosition.z);
        Play.Do("wait 5.5");
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Play.State);
        Assert.Equal(7f, Play.Get<SmoothFollow>("MainCamera").myDistance);
    }

    [Fact]
    public void EveryThirdCompletedLevelAsksForARatingUntilRated()
    {
        Play.Load();
        // With rateCount at 2 and one prey left, this completion is the third. It shows RATEUS and
        // resets rateCount to 0. The second load sets isRatesUS, and the same run goes to
        // LEVELCOMPLETE instead.
        Variables.rateCount = 2;
        Variables.currentMissionCount = 1;
        Play.Do("wait 5");
        Play.Kill("Duck");
        Play.Do("wait 5.5");
        Assert.Equal(GameManager.GameState.RATEUS, Play.State);
        Assert.Equal(0, Variables.rateCount);

        Play.Load();
        Variables.rateCount = 2;
        UserPrefs.isRatesUS = true;
        Variables.currentMissionCount = 1;
        Play.Do("wait 5");
        Play.Kill("Duck");
        Play.Do("wait 5.5");
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, Play.State);
    }

    [Fact]
    public void AnimatorStateHooksClearTheirFlagsOnTheirEnterOrExit()
    {
        Play.Load();
        Animator animator = Play.Get<Animator>("Player");
        // Each hook runs against an animator with every flag set. Entering must clear exactly the
        // listed flags and leave the rest true, and exiting must clear the listed exit flags.
        string[] flags = { "Run", "Walk", "Swim", "GetHit", "BiteLow", "BiteHigh", "Attack", "Death", "JumpAttack", "NormalAttack" };
        var hooks = new (StateMachineBehaviour hook, string[] clearedOnEnter, string[] clearedOnExit)[]
        {
            (new Walk(), new[] { "Run", "Swim", "GetHit", "BiteLow", "BiteHigh" }, new string[0]),
            (new setRunTrue(), new[] { "BiteLow", "BiteHigh", "Walk", "Swim", "GetHit" }, new string[0]),
            (new Idle(), new[] { "Attack" }, new string[0]),
            (new Death(), new[] { "Death" }, new string[0]),
            (new JumpAttack(), new string[0], new[] { "JumpAttack" }),
            (new NormalAttack(), new string[0], new[] { "NormalAttack" }),
            (new RunForNPC(), new[] { "Walk" }, new string[0]),
            (new WalkForNPC(), new[] { "Run" }, new string[0])
        };
        foreach (var state in hooks)
        {
            foreach (string flag in flags)
            {
                animator.SetBool(flag, true);
            }
            state.hook.OnStateEnter(animator, new AnimatorStateInfo(), 0);
            foreach (string flag in flags)
            {
                // An IndexOf below 0 means the flag is not in the entry list, so the flag must
                // still read true.
                Assert.Equal(System.Array.IndexOf(state.clearedOnEnter, flag) < 0, animator.GetBool(flag));
            }
            state.hook.OnStateExit(animator, new AnimatorStateInfo(), 0);
            foreach (string flag in state.clearedOnExit)
            {
                Assert.False(animator.GetBool(flag), state.hook.GetType().Name + " leaves " + flag);
            }
        }
    }
}
