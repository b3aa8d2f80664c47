/*
 * Checks the world around the hunt through Play's commands: a car following waypoints, a horn
 * zone, a hydrant, the follow camera and its rise near terrain, the hint arrow, the quest holder,
 * the dog, and the quality level chosen from memory size. Trigger and collision messages are
 * delivered with send commands, so each test sets up exactly the contact it needs.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level around the hunt: the car, the horn, the hydrant, the camera, the hint arrow, the
/// quest NPC and the ally.
/// </summary>
public class WorldTests
{
    [Fact]
    public void CarDrivesFromWaypointToWaypointAndStopsAfterTheLast()
    {
        Play.Load();
        Transform car = GameObject.Find("Car").transform;
        Play.Do("wait 1");
        // Being 10 units from its start after 1 s puts the car's speed at 10 units per second.
        // After WP0 it heads on with x falling below 20, and WP1, the last waypoint, leaves it
        // standing still.
        Assert.Equal(10f, Vector3.Distance(new Vector3(20, 0, -20), car.position), 2);
        Play.Do("send Car OnTriggerEnter WP0", "wait 1");
        Assert.Equal(10f, Vector3.Distance(new Vector3(20, 0, -10), car.position), 1);
        Assert.True(car.position.x < 20);
        Play.Do("send Car OnTriggerEnter WP1");
        Vector3 stopped = car.position;
        Play.Do("wait 1");
        Assert.Equal(stopped, car.position);
    }

    [Fact]
    public void CarPassingTheHornZoneSoundsTheHornOnlyWithSoundOnAndPreyLeft()
    {
        Play.Load();
        AudioSource horn = Play.Get<AudioSource>("MainCamera");
        // The horn plays only with sound on and prey left: it is silent with sound off, sounds
        // with sound on, and is silent again once the mission count is 0.
        UserPrefs.isSound = false;
        Play.Do("wait 0.1", "send HornZone OnTriggerEnter Car");
        Assert.False(horn.isPlaying);
        UserPrefs.isSound = true;
        Play.Do("send HornZone OnTriggerEnter Car");
        Assert.True(horn.isPlaying);
        Variables.currentMissionCount = 0;
        Play.Do("send HornZone OnTriggerEnter Car");
        Assert.False(horn.isPlaying);
    }

    [Fact]
    public void HydrantSplashesOnceForThreeSeconds()
    {
        Play.Load();
        GameObject water = Play.Get<HydrantWaterController>("Hydrant").waterEffect;
        // The splash lasts about 3 s, and a second collision afterwards does not start another.
        Play.Do("wait 0.1", "send Hydrant OnCollisionEnter Player");
        Assert.True(water.activeSelf);
        Play.Do("wait 3.1");
        Assert.False(water.activeSelf);
        Play.Do("send Hydrant OnCollisionEnter Player");
        Assert.False(water.activeSelf);
    }

    [Fact]
    public void CameraFollowsThePlayerAtTheSetDistance()
    {
        Play.Load();
        Transform camera = GameObject.FindWithTag("MainCamera").transform;
        // After the player walks forward and stops, the camera settles at (0, 2, 1). Raising
        // cameraDistance from Play.Load's 5 to 8 moves it 3 units back, to z = -2.
        Play.Do("axis Vertical 1", "wait 2", "axis Vertical 0", "wait 3");
        Assert.True(Vector3.Distance(new Vector3(0, 2, 1), camera.position) < 0.01f);
        Variables.cameraDistance = 8f;
        Play.Do("wait 3");
        Assert.True(Vector3.Distance(new Vector3(0, 2, -2), camera.position) < 0.01f);
    }

    [Fact]
    public void CameraRisesNearTerrainAndComesBackAfter()
    {
        Play.Load();
        Transform body = GameObject.Find("CameraBody").transform;
        // Entering the hill raises CameraBody to (0, 1.5, 0.5) with a 20-degree tilt within 0.5 s.
        // Leaving brings it back to zero.
        Play.Do("wait 0.1", "send MainCamera OnTriggerEnter Hill", "wait 0.5");
        Assert.Equal(new Vector3(0, 1.5f, 0.5f), body.localPosition);
        Assert.Equal(20f, body.localEulerAngles.x, 2);
        Play.Do("send MainCamera OnTriggerExit Hill", "wait 0.5");
        Assert.Equal(Vector3.zero, body.localPosition);

        // Left before the rise is over: the blend turns back instead of sticking halfway.
        Play.Do("send MainCamera OnTriggerEnter Hill", "wait 0.1", "send MainCamera OnTriggerExit Hill", "wait 0.5");
        Assert.Equal(Vector3.zero, body.localPosition);
    }

    [Fact]
    public void HintArrowPointsAtTheQuestHolderAndHides()
    {
        Play.Load();
        // With areaID at 0, the arrow aims at QuestHolder within 1 degree, sets hintActive and
        // starts the holder's sparkle. HideArrow undoes both the mesh and the flag.
        Play.Do("wait 0.1", "send Manager EnableHintArrow", "wait 0.1");

        Transform arrow = GameObject.FindWithTag("AlignedArrow").transform;
        Vector3 toHolder = GameObject.Find("QuestHolder").transform.position - arrow.position;
        Assert.True(Play.Get<MeshRenderer>("ArrowMesh").enabled);
        Assert.True(Variables.hintActive);
        Assert.True(Vector3.Angle(arrow.forward, toHolder) < 1f);
        Assert.True(GameObject.Find("QuestHolder").GetComponent<AskItemController>().sparkleEffect.isPlaying);
        Play.Do("send Manager HideArrow");
        Assert.False(Play.Get<MeshRenderer>("ArrowMesh").enabled);
        Assert.False(Variables.hintActive);

        // With no quest holder in the level there is nothing to point at.
        Object.Destroy(GameObject.Find("QuestHolder"));
        Play.Do("wait 0.1", "send Manager EnableHintArrow");
        Assert.False(Play.Get<MeshRenderer>("ArrowMesh").enabled);
    }

    [Fact]
    public void HintArrowPointsAtTheAreasSeaCreature()
    {
        Play.Load();
        // Area 6 with challenge 1 sends the arrow to the octopus instead, and the octopus's
        // sparkle plays.
        Variables.areaID = 6;
        Variables.selectedChallengeID = 1;
        Play.Do("wait 0.1", "send Manager EnableHintArrow", "wait 0.1");

        Transform arrow = GameObject.FindWithTag("AlignedArrow").transform;
        Vector3 toOctopus = GameObject.Find("Octopus").transform.position - arrow.position;
        Assert.True(Vector3.Angle(arrow.forward, toOctopus) < 1f);
        Assert.True(GameObject.Find("Octopus").GetComponent<GoAndGetItemsController>().sparkleEffect.isPlaying);

        // The next area's creature is not in the level: the arrow no longer points at the octopus.
        Variables.areaID = 5;
        Object.Destroy(GameObject.Find("Dolphin"));
        Play.Do("wait 0.1", "send Manager EnableHintArrow");
        Assert.False(Play.Get<MeshRenderer>("ArrowMesh").enabled);
    }

    [Fact]
    public void QuestHolderTurnsHalfARoundEachTimeItWalksAgainAndTheDogFollowsThePlayer()
    {
        Play.Load();
        Transform holder = GameObject.Find("QuestHolder").transform;
        // The holder faces 90 degrees at 8.5 s and 180 degrees by 9.1 s.
        Play.Do("wait 8.5");
        Assert.Equal(90f, holder.eulerAngles.y, 0);
        Play.Do("wait 0.6");
        Assert.Equal(180f, holder.eulerAngles.y, 1);

        Transform dog = GameObject.Find("Dog").transform;
        Vector3 player = GameObject.FindWithTag("Player").transform.position;
        float distance = Vector3.Distance(dog.position, player);
        // followPlayer moves the dog closer to the player and turns it to a heading between 0 and
        // 90 degrees.
        Play.Do("send Dog followPlayer");
        Assert.True(Vector3.Distance(dog.position, player) < distance);
        Assert.True(dog.eulerAngles.y > 0f && dog.eulerAngles.y < 90f);
    }

    [Fact]
    public void QualityLevelFollowsTheDevicesMemory()
    {
        // onlyOnce is cleared before loading so the memory check runs again. A device with 1000 MB
        // or less gets quality level 0, any other gets 1, and the memory size is stored.
        StaticVariables.onlyOnce = false;
        Play.Load();
        Play.Do("wait 0.1");
        Assert.Equal(SystemInfo.systemMemorySize <= 1000 ? 0 : 1, QualitySettings.GetQualityLevel());
        Assert.Equal(SystemInfo.systemMemorySize, StaticVariables.SystemMemorySize);
    }
}
