/*
 * Checks features reached through HUD buttons, collisions and triggers: enemy hits and the health
 * bar, the fire and thunder spells and their counters, the jump attack, the car knocking the
 * player down, the underwater look, the whale ride, and XML round-tripping of decoration props.
 * Each test loads a fresh level through Play.Load, which grants 3 of each spell, and drives it
 * with Play.Do, which also fails on any script exception or logged error.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The parts that nothing started or handed on, now joined, and the faults that stopped a job.
/// </summary>
public class JoinedPartsTests
{
    [Fact]
    public void EnemyHitsTakeHealthOffTheBarUntilTheLevelFails()
    {
        Play.Load();
        Play.Do("wait 5");
        // The first hit drops the health bar from 1 to 0.8, that is 0.2 per hit. Four more hits
        // make five, which empties the bar, and 2.5 s later the level has failed.
        NPCEnemy enemy = Play.Get<NPCEnemy>("Male");
        enemy.deliverAttack(1);

        Assert.Equal(0.8f, Play.Get<Image>("bar_HealthFill1").fillAmount, 3);
        Assert.Equal(1f, Play.Get<CanvasGroup>("PlayerHealthPanel").alpha);
        Assert.Equal(0.75f, Play.Get<CanvasGroup>("BloodyScreen").alpha);
        Assert.True(Play.Get<Animator>("Player").GetBool("GetHit"));
        for (int hit = 2; hit <= 5; hit++)
        {
            enemy.deliverAttack(0);
        }
        Play.Do("wait 2.5");
        Assert.Equal(GameManager.GameState.LEVELFAIL, Play.State);
    }

    [Fact]
    public void HealthBarHidesTenSecondsAfterTheLastHit()
    {
        Play.Load();
        Play.Do("wait 5");
        Play.Get<NPCEnemy>("Male").deliverAttack(0);
        // The second hit, 5 s after the first, restarts the 10 s countdown. The panel is still
        // shown at 9.9 s and hidden by 10.1 s.
        Play.Do("wait 5");
        Play.Get<NPCEnemy>("Male").deliverAttack(0);

        CanvasGroup panel = Play.Get<CanvasGroup>("PlayerHealthPanel");
        Play.Do("wait 9.9");
        Assert.Equal(1f, panel.alpha);
        Play.Do("wait 0.2");
        Assert.Equal(0f, panel.alpha);
        Assert.False(Variables.isPlayerHealthBarShowing);
    }

    [Fact]
    public void FireBallIsCastAtThePlayerThrownAndConsumed()
    {
        Play.Load();
        // Turning for a second before casting makes the direction check mean something: the ball
        // must follow the player's new facing. Casting uses one of the 3 fire spells, and the ball
        // flies 15 units in a second.
        Play.Do("axis Horizontal 1", "wait 1", "axis Horizontal 0", "send HUD OnFireBallSpellCastClick");

        Transform fireBall = GameObject.Find("FireBall(Clone)").transform;
        Vector3 start = fireBall.position;
        Assert.Equal(GameObject.FindWithTag("Player").transform.forward, fireBall.forward);
        Assert.Equal(2, UserPrefs.fireSpellCounter);
        Assert.Equal("2", Play.Get<Text>("lbl_FireSpells").text);
        Play.Do("wait 1");
        Assert.Equal(15f, Vector3.Distance(start, fireBall.position), 1);
    }

    [Fact]
    public void ThunderBallCountsAsSpellOneAndNoSpellIsCastWithNoneLeft()
    {
        Play.Load();
        // With no fire spells left, the fire click spawns nothing and the count stays at 0. The
        // thunder click still casts and drops its count from 3 to 2.
        UserPrefs.fireSpellCounter = 0;
        Play.Do("wait 0.1", "send HUD OnFireBallSpellCastClick", "send HUD OnThunderBallSpellCastClick");

        Assert.Null(GameObject.Find("FireBall(Clone)"));
        Assert.NotNull(GameObject.Find("ThunderBall(Clone)"));
        Assert.Equal(0, UserPrefs.fireSpellCounter);
        Assert.Equal(2, UserPrefs.thunderSpellCounter);
    }

    [Fact]
    public void SpellsHitAnEnemyUntilItDies()
    {
        Play.Load();
        // One thunder hit takes the enemy bar from 1 to 0.6. A second thunder hit and one fire hit
        // bring it to 0 and set IsDeath.
        Play.Do("wait 5", "send HUD OnThunderBallSpellCastClick", "send ThunderBall(Clone) OnTriggerEnter Male");

        Assert.Equal(0.6f, Play.Get<Image>("bar_EnemyHealthFill").fillAmount, 3);
        Assert.Equal(1f, Play.Get<CanvasGroup>("EnemyHealthPanel").alpha);
        Assert.False(Play.Get<Animator>("Male").GetBool("IsDeath"));
        Play.Do("wait 0.1", "send HUD OnThunderBallSpellCastClick", "send ThunderBall(Clone) OnTriggerEnter Male");
        Play.Do("wait 0.1", "send HUD OnFireBallSpellCastClick", "send FireBall(Clone) OnTriggerEnter Male");
        Assert.Equal(0f, Play.Get<Image>("bar_EnemyHealthFill").fillAmount);
        Assert.True(Play.Get<Animator>("Male").GetBool("IsDeath"));
    }

    [Fact]
    public void JumpAttackButtonJumpsThePlayer()
    {
        Play.Load();
        // Mid-jump the collider centre is raised and gravity is off. Both are back to normal 1.3 s
        // after the press.
        Play.Do("wait 0.1", "send HUD JumpAttack", "wait 0.3");

        BoxCollider body = Play.Get<BoxCollider>("Player");
        Assert.True(body.center.y > 1f);
        Assert.False(Play.Get<Rigidbody>("Player").useGravity);
        Play.Do("wait 1");
        Assert.Equal(0f, body.center.y);
        Assert.True(Play.Get<Rigidbody>("Player").useGravity);

        // An attack in mid-jump leaves the jump to run its course.
        Play.Do("send HUD JumpAttack", "wait 0.1", "send HUD OnAttackDown", "wait 0.4");
        Assert.True(body.center.y > 1f);
    }

    [Fact]
    public void CarHittingThePlayerVibratesAndKnocksThePlayerDown()
    {
        Play.Load();
        // EngineHost counts vibration requests. The car's hit sets IsDeath, and 1.6 s later the
        // player is back to idle.
        Play.Do("wait 0.1", "send Car OnCollisionEnter Player");

        Animator animator = Play.Get<Animator>("Player");
        Assert.Equal(1, EngineHost.Vibrations);
        Assert.True(animator.GetBool("IsDeath"));
        Play.Do("wait 1.6");
        Assert.False(animator.GetBool("IsDeath"));
        Assert.True(animator.GetBool("IsIdle"));
    }

    [Fact]
    public void UnderWaterFogsTheViewBlueGreenWithoutSkyboxAndRestoresItAbove()
    {
        Play.Load();
        // Fog is switched off and a known skybox is set beforehand, so the test can check that
        // exactly this state is put back after surfacing.
        Material sky = new Material();
        RenderSettings.fog = false;
        RenderSettings.skybox = sky;
        Play.Do("wait 0.1");
        // Moving to y = -10 puts the player under water, and the fog colour is then compared
        // exactly.
        GameObject.FindWithTag("Player").transform.position = new Vector3(0, -10, 0);
        Play.Do("wait 2");

        Assert.True(RenderSettings.fog);
        Assert.Equal(new Color(0.1f, 0.3f, 0.4f, 0.7f), RenderSettings.fogColor);
        Assert.Null(RenderSettings.skybox);
        Assert.True(Play.Get<ParticleSystem>("Bubbles").isPlaying);
        GameObject.FindWithTag("Player").transform.position = Vector3.zero;
        Play.Do("wait 2");
        Assert.False(RenderSettings.fog);
        Assert.Same(sky, RenderSettings.skybox);
    }

    [Fact]
    public void WhaleOffersTheRideCarriesThePlayerAndLetsGo()
    {
        Play.Load();
        Play.Do("wait 0.1", "send Whale OnTriggerEnter Player");
        Assert.True(Variables.isWhaleArea);
        Assert.Equal(1f, Play.Get<CanvasGroup>("TriggerButton").alpha);
        Assert.Equal("ride-on-whale-up", Play.Get<Image>("TriggerButton").sprite.name);

        Transform player = GameObject.FindWithTag("Player").transform;
        Transform anchor = player.FindChild("EmptyBody");
        // The press parents the player to the whale and moves the EmptyBody child to (0, 2, -14).
        // About 10.5 s after the press the ride is over: the parent is cleared, the offset is back
        // to zero, and the player has moved more than 40 units along z.
        Play.Do("send HUD OnTriggerPress", "wait 1");
        Assert.Same(GameObject.Find("Whale").transform, player.parent);
        Assert.Equal(new Vector3(0, 2, -14), anchor.localPosition);
        float start = player.position.z;
        Play.Do("wait 9.5");
        Assert.Null(player.parent);
        Assert.Equal(Vector3.zero, anchor.localPosition);
        Assert.True(player.position.z > start + 40);

        Play.Do("send Whale OnTriggerExit Player");
        Assert.False(Variables.isWhaleArea);
        Assert.Equal(0f, Play.Get<CanvasGroup>("TriggerButton").alpha);
    }

    [Fact]
    public void DecorationPropsAreWrittenAndReadBackAsXml()
    {
        // A Hashtable holding an int and a bool is written through XmlSerializer and read back.
        // Assert.Equal compares boxed values, so 2 must come back as an int and true as a bool.
        System.Collections.Hashtable props = new System.Collections.Hashtable();
        props["Lamp"] = 2;
        props["Fence"] = true;
        var serializer = new System.Xml.Serialization.XmlSerializer(typeof(DecorationPropsSerializer));
        var text = new System.IO.StringWriter();
        serializer.Serialize(text, new DecorationPropsSerializer(props));

        var read = (DecorationPropsSerializer)serializer.Deserialize(new System.IO.StringReader(text.ToString()));
        Assert.Equal(2, read.propsData["Lamp"]);
        Assert.Equal(true, read.propsData["Fence"]);
    }
}
