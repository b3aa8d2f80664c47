// The level "mountain_lion", built in code the way its scene holds it: only the objects, names, tags
// and components that the game's scripts look up. Art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Everything here is static. Build and its helpers create root objects and children whose names
/// and tags the game's scripts and Program look up with GameObject.Find, FindWithTag and FindChild,
/// so renaming one breaks those lookups.
/// </summary>
public static class MountainLionLevel
{
    /// <summary>
    /// The same string registers the level in Register and loads it in Load, which keeps the two in
    /// step.
    /// </summary>
    public const string Name = "mountain_lion";

    /// <summary>
    /// Registers the level and, under their Resources paths, the assets that the scripts load.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterLevel(Name, Build);
        RegisterResources();
    }

    /// <summary>
    /// Sets the level number, as the game's menus do before a level, and loads the level.
    /// </summary>
    public static void Load(int levelNumber)
    {
        // This is set before the load, so anything that reads UserPrefs.currentLevel while the
        // level is built sees the new number. Program passes its first argument here, or 0 when
        // there is none.
        UserPrefs.currentLevel = levelNumber;
        Application.LoadLevel(Name);
    }

    /// <summary>
    /// The parent is set before the local position, so the position is taken in the parent's space.
    /// With a null parent the object is a root, and its local position is its world position.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 localPosition, string tag = "Untagged")
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.parent = parent.transform;
        }
        made.transform.localPosition = localPosition;
        made.tag = tag;
        return made;
    }

    /// <summary>
    /// Returns the new component, not its object. Callers reach the object through .gameObject, as
    /// Build does for SoundManager.
    /// </summary>
    static T Add<T>(string name, GameObject parent, string tag = "Untagged") where T : Component
    {
        return Make(name, parent, Vector3.zero, tag).AddComponent<T>();
    }

    /// <summary>
    /// The child sits at its parent's origin, and the caller chooses the flags. For example,
    /// RunEffect starts at once and loops, while StealthEffect loops but waits for Play.
    /// </summary>
    static ParticleSystem Effect(string name, GameObject parent, bool playOnAwake, bool loop)
    {
        GameObject made = Make(name, parent, Vector3.zero);
        ParticleSystem particles = made.AddComponent<ParticleSystem>();
        particles.playOnAwake = playOnAwake;
        particles.loop = loop;
        return particles;
    }

    static AudioClip Clip(string name)
    {
        // 44100 samples at 44100 Hz on one channel make each clip one second long, and it is not
        // streamed.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    static Sprite Blank(string name)
    {
        Sprite sprite = new Sprite();
        // Only the name is set, so a script that picks a sprite by name can still find it.
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// Each asset is made with EngineHost.CreateAsset, given the components its scripts fetch, and
    /// registered under a Resources path that can differ from its own name, for example
    /// "FeedPlayer" under "uGUIMenus/FeedPlayer".
    /// </summary>
    static void RegisterResources()
    {
        GameObject feedPlayer = EngineHost.CreateAsset("FeedPlayer");
        feedPlayer.AddComponent<CanvasGroup>();
        feedPlayer.AddComponent<FeedPlayerController>();
        EngineHost.RegisterResource("uGUIMenus/FeedPlayer", feedPlayer);

        GameObject referrer = EngineHost.CreateAsset("Referrer");
        referrer.tag = "Referrer";
        // The six sprites are stored in the order listed, each name with an "-up" and a "-p"
        // entry, so a script that indexes the array depends on that order.
        referrer.AddComponent<ReferenceScript>().sprites = new Sprite[]
        {
            Blank("ride-on-whale-up"), Blank("ride-on-whale-p"),
            Blank("sitting-on-sofa-up"), Blank("sitting-on-sofa-p"),
            Blank("sleep-up"), Blank("sleep-p")
        };
        EngineHost.RegisterResource("Referrer", referrer);

        // These two are registered as bare objects with no components.
        EngineHost.RegisterResource("uGUIMenus/QuestPickPanel", EngineHost.CreateAsset("QuestPickPanel"));
        EngineHost.RegisterResource("uGUIMenus/UnInteractable", EngineHost.CreateAsset("UnInteractable"));

        // Child 1 holds "coins" and "gems", each with its Text as first child.
        GameObject questComplete = EngineHost.CreateAsset("QuestComplete");
        // Title is made first so that Rewards becomes child 1, as the comment above requires;
        // swapping these two calls would shift that index.
        Make("Title", questComplete, Vector3.zero);
        GameObject rewards = Make("Rewards", questComplete, Vector3.zero);
        Add<Text>("Text", Make("coins", rewards, Vector3.zero));
        Add<Text>("Text", Make("gems", rewards, Vector3.zero));
        EngineHost.RegisterResource("uGUIMenus/QuestComplete", questComplete);

        GameObject attackEffect = EngineHost.CreateAsset("AttackEffect");
        // With loop off, the system runs through once; DestroyParticles sits next to the particles
        // on the same object.
        attackEffect.AddComponent<ParticleSystem>().loop = false;
        attackEffect.AddComponent<DestroyParticles>();
        EngineHost.RegisterResource("Effects/AttackEffect", attackEffect);

        GameObject bloodSplat = EngineHost.CreateAsset("BloodSplat");
        bloodSplat.AddComponent<ParticleSystem>().loop = false;
        // Unlike AttackEffect, the splat carries Destroy rather than DestroyParticles.
        bloodSplat.AddComponent<Destroy>();
        EngineHost.RegisterResource("Effects/BloodSplat", bloodSplat);

        GameObject fireBallExplosion = EngineHost.CreateAsset("FireBallExplosion");
        // This explosion keeps the default loop setting and carries both StopParticles and
        // DestroyParticles.
        fireBallExplosion.AddComponent<ParticleSystem>();
        fireBallExplosion.AddComponent<StopParticles>();
        fireBallExplosion.AddComponent<DestroyParticles>();
        EngineHost.RegisterResource("Effects/FireBallExplosion", fireBallExplosion);

        GameObject thunderBallExplosion = EngineHost.CreateAsset("ThunderBallExplosion");
        // The particles here are on the child "Sparks", not on the root. Sparks plays on awake
        // without looping and carries DestroyChildParticles itself.
        Effect("Sparks", thunderBallExplosion, true, false).gameObject.AddComponent<DestroyChildParticles>();
        EngineHost.RegisterResource("Effects/ThunderBallExplosion", thunderBallExplosion);

        GameObject comicEffect = EngineHost.CreateAsset("ComicEffect");
        comicEffect.AddComponent<RotateEffect>();
        EngineHost.RegisterResource("ComicEffect", comicEffect);

        GameObject fireBall = EngineHost.CreateAsset("FireBall");
        fireBall.AddComponent<ParticleSystem>();
        // The collider is a trigger, so contacts arrive as OnTrigger messages rather than as
        // collisions.
        fireBall.AddComponent<BoxCollider>().isTrigger = true;
        fireBall.AddComponent<FireBallController>();
        EngineHost.RegisterResource("Spells/FireBall", fireBall);

        GameObject thunderBall = EngineHost.CreateAsset("ThunderBall");
        thunderBall.AddComponent<ParticleSystem>();
        thunderBall.AddComponent<BoxCollider>().isTrigger = true;
        thunderBall.AddComponent<ThunderBallController>();
        EngineHost.RegisterResource("Spells/ThunderBall", thunderBall);
    }

    /// <summary>
    /// The steps run in dependency order. The player exists before the camera, which follows the
    /// player's EmptyBody, and before the enemies and the dog, whose scripts call getPlayer during
    /// this build. BuildPrey returns the prey count, which ends up in
    /// Variables.currentMissionCount.
    /// </summary>
    static void Build()
    {
        GameObject gameManager = Make("GameManager", null, Vector3.zero);
        // GameManager's Awake sets the GAMEPLAY state, which needs no SoundManager; only its
        // SoundState overloads go through the SoundManager singleton.
        gameManager.AddComponent<GameManager>();
        gameManager.AddComponent<DeviceSpecificationCheck>();

        SoundManager soundManager = Add<SoundManager>("SoundManager", null);
        // Both sources sit on one object, so these fields are what tell them apart.
        soundManager.musicSource = soundManager.gameObject.AddComponent<AudioSource>();
        soundManager.effectSource = soundManager.gameObject.AddComponent<AudioSource>();
        // Enum.GetNames lists members by value, so clip i is named after SoundState member i. That
        // gives ten clips, with NONE at 0 and PLAYEREATSOUND at 9.
        string[] states = System.Enum.GetNames(typeof(GameManager.SoundState));
        soundManager.stateClips = new AudioClip[states.Length];
        for (int i = 0; i < states.Length; i++)
        {
            soundManager.stateClips[i] = Clip(states[i]);
        }
        soundManager.animalClips = new AudioClip[] { Clip("SHEEP"), Clip("COW"), Clip("CHICKEN"), Clip("GOAT"), Clip("Deer") };

        BuildHud();
        GameObject player = BuildPlayer();
        BuildCamera(player);
        int preyCount = BuildPrey();
        BuildWorld();

        // Tagged "Manager" because HumpbackWhaleRideController finds this object by that tag to
        // reach its CameraPositionController.
        GameObject manager = Make("Manager", null, Vector3.zero, "Manager");
        manager.AddComponent<CameraPositionController>();
        manager.AddComponent<ArrowDirectionController>();

        GameObject arrow = Make("AlignedArrow", null, new Vector3(0, 3, 0), "AlignedArrow");
        Add<MeshRenderer>("ArrowMesh", arrow);
        arrow.AddComponent<ArrowController>();

        // What the game's menus set before a level: the prey to kill is the prey there is.
        Variables.currentMissionCount = preyCount;
    }

    static void BuildHud()
    {
        // Tagged "Hud" because HumpbackWhaleRideController fetches the EventHandler on this object
        // through FindWithTag("Hud").
        GameObject hud = Make("HUD", null, Vector3.zero, "Hud");
        GameObject preyCount = Make("bg_PreyCount", hud, Vector3.zero);
        preyCount.AddComponent<Image>();
        GameObject time = Make("bg_Time", hud, Vector3.zero, "bg_Time");
        time.AddComponent<CanvasGroup>();
        // Program.Status finds this label by name and prints "-" while its text is empty.
        Add<Text>("lbl_TimeHUD", time, "lbl_TimeHUD");

        GameObject chaseToKill = Make("ChaseToKill", hud, Vector3.zero);
        chaseToKill.AddComponent<Image>();
        Add<Text>("ChaseText", chaseToKill);
        Make("JoystickPopup", hud, Vector3.zero);
        foreach (string prompt in new string[] { "AttackNowImage", "JumpNowImage", "RadarImage" })
        {
            // The prompt images, and the texts below, start disabled.
            Add<Image>(prompt, hud).enabled = false;
        }
        foreach (string prompt in new string[] { "AttackNowText", "JumpNowText", "RadarText" })
        {
            Add<Text>(prompt, hud).enabled = false;
        }

        // EventHandler receives each HUD part through a field assigned here, rather than by
        // looking it up.
        EventHandler eventHandler = hud.AddComponent<EventHandler>();
        eventHandler.preyCountLabel = Add<Text>("lbl_PreyCount", preyCount);
        // Status finds this bar by name and prints its fillAmount to two places, as it also does
        // for bar_HealthFill1.
        eventHandler.runBar = Add<Image>("bar_RunFill", hud);
        eventHandler.playerHealthPanel = Add<CanvasGroup>("PlayerHealthPanel", hud);
        // The two health panels and the bloody screen start fully transparent.
        eventHandler.playerHealthPanel.alpha = 0;
        eventHandler.playerHealthBar = Add<Image>("bar_HealthFill1", eventHandler.playerHealthPanel.gameObject);
        eventHandler.enemyHealthPanel = Add<CanvasGroup>("EnemyHealthPanel", hud);
        eventHandler.enemyHealthPanel.alpha = 0;
        eventHandler.enemyHealthBar = Add<Image>("bar_EnemyHealthFill", eventHandler.enemyHealthPanel.gameObject);
        eventHandler.fireSpellCounter = Add<Text>("lbl_FireSpells", hud);
        eventHandler.thunderSpellCounter = Add<Text>("lbl_ThunderSpells", hud);
        eventHandler.tutorialChallengePanel = Add<CanvasGroup>("TutorialPanel", hud);
        eventHandler.tutorialDescription = Add<Text>("lbl_Tutorial", eventHandler.tutorialChallengePanel.gameObject);
        eventHandler.bloodyScreen = Add<CanvasGroup>("BloodyScreen", hud);
        eventHandler.bloodyScreen.alpha = 0;
        eventHandler.LoadingImage = Make("LoadingImage", hud, Vector3.zero);
        eventHandler.LevelTypeHuman = Blank("LevelTypeHuman");
        eventHandler.LevelTypeAnimal = Blank("LevelTypeAnimal");

        GameObject triggerButton = Make("TriggerButton", hud, Vector3.zero);
        // The trigger button starts transparent. The whale's trigger calls ShowTriggerButton and
        // HideTriggerButton on this HUD's EventHandler as the player enters and leaves.
        eventHandler.triggerButtonPanel = triggerButton.AddComponent<CanvasGroup>();
        eventHandler.triggerButtonPanel.alpha = 0;
        eventHandler.triggerButton = triggerButton.AddComponent<Image>();
        triggerButton.AddComponent<Button>();

        hud.AddComponent<TempGamePlayButtonScipt>();
        hud.AddComponent<HideHud>();
    }

    static GameObject BuildPlayer()
    {
        // Status reads the player's position through this tag, and the whale finds and carries the
        // player by it. The whale's triggers react only to a collider with this tag, which the
        // BoxCollider below on the same object has.
        GameObject player = Make("Player", null, Vector3.zero, "Player");
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        player.AddComponent<PlayerIsOnLandOrWater>();
        PlayerRunningEffectController effects = player.AddComponent<PlayerRunningEffectController>();
        // All three effects are children of the player, so they move with it.
        effects.runEffect = Effect("RunEffect", player, true, true);
        effects.stealthEffect = Effect("StealthEffect", player, false, true);
        effects.skidEffect = Effect("SkidEffect", player, false, true);
        player.AddComponent<PlayerController>();
        player.AddComponent<LionMoveTemp>();

        // The camera's SmoothFollow finds this child by the name "EmptyBody".
        Make("EmptyBody", player, Vector3.zero);
        // Placed 1.5 up and 3 ahead of the player, and turned 180 degrees to look back at it.
        Make("FrontCameraPos", player, new Vector3(0, 1.5f, 3)).transform.localEulerAngles = new Vector3(0, 180, 0);
        Make("DyingNPCPosition", player, new Vector3(0, 0, 1.2f));
        // The jaw's own bone is its first child; a carried prey is the second.
        GameObject jaw = Make("Jaw", player, new Vector3(0, 0.6f, 1), "Jaw");
        // Made straight after the jaw, before anything can be carried, so it stays the jaw's first
        // child.
        Make("JawBone", jaw, Vector3.zero);

        // A trigger volume one unit ahead of the player; its NPCDetectorCougarEdition is handed
        // the jaw directly.
        GameObject detector = Make("Detector", player, new Vector3(0, 0, 1));
        detector.AddComponent<BoxCollider>().isTrigger = true;
        detector.AddComponent<NPCDetectorCougarEdition>().Jaw = jaw.transform;
        detector.AddComponent<TutorialDetector>();
        detector.AddComponent<TutorialTrigger>();
        return player;
    }

    static void BuildCamera(GameObject player)
    {
        // Starts 2 up and 5 behind the origin.
        GameObject camera = Make("MainCamera", null, new Vector3(0, 2, -5), "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>().clip = Clip("Horn");
        // FindChild looks only among the player's direct children, so the target would be null if
        // EmptyBody were renamed or nested deeper.
        camera.AddComponent<SmoothFollow>().target = player.transform.FindChild("EmptyBody");
        // Its Awake takes the SmoothFollow on this object, so SmoothFollow has to be added first.
        camera.AddComponent<CameraDistanceController>();
        camera.AddComponent<GameOverManager>();
        camera.AddComponent<Radar>();
        camera.AddComponent<BoxCollider>().isTrigger = true;

        // UnderWater takes its bubbles from the camera's first child.
        Effect("Bubbles", camera, false, true);
        // Bubbles is created before CameraBody and the other children, which is what keeps it as
        // child 0 for UnderWater.
        camera.AddComponent<UnderWater>();

        CameraCollisionController collision = camera.AddComponent<CameraCollisionController>();
        // The three body points are children of the camera. One sits at its origin, one is 1.5 up
        // and 0.5 ahead and tilted 20 degrees down, and one is 0.5 down and 2 ahead.
        collision.cameraBodyTransform = Make("CameraBody", camera, Vector3.zero).transform;
        collision.cameraBodyUpTranform = Make("CameraBodyUp", camera, new Vector3(0, 1.5f, 0.5f)).transform;
        collision.cameraBodyUpTranform.localEulerAngles = new Vector3(20, 0, 0);
        collision.cameraBodyCloseUpTransform = Make("CameraBodyCloseUp", camera, new Vector3(0, -0.5f, 2)).transform;
    }

    /// <summary>
    /// The prey, hidden by the player at the start and shown 5 seconds in; returns how many there are.
    /// </summary>
    static int BuildPrey()
    {
        // Every prey is a direct child of this object; both Prey's placement and the returned
        // count rely on that.
        GameObject animals = Make("AnimalsObjects", null, Vector3.zero);

        foreach (string kind in new string[] { "Deer", "SHEEP" })
        {
            GameObject animal = Prey(kind, animals, "Animal");
            animal.AddComponent<RigidbodyDisabler>();
        }

        GameObject duck = Prey("Duck", animals, "Animal");
        // The duck flies without gravity until BirdsController.SetDeath turns gravity back on.
        duck.GetComponent<Rigidbody>().useGravity = false;
        duck.AddComponent<BirdsController>();

        GameObject man = Prey("Male", animals, "Enemy");
        Enemy(man);
        // The man's AIRig sits on a child named "AI".
        Add<RAIN.Core.AIRig>("AI", man);
        Make("ShoutZone", man, Vector3.zero).AddComponent<ShoutingMan>();

        GameObject armyMan = Prey("ArmyMan", animals, "Enemy");
        Enemy(armyMan);
        // The gun is a child, 0.3 to the side and ahead and one unit up, handed straight to
        // ShooterController.
        armyMan.AddComponent<ShooterController>().gun = Make("Gun", armyMan, new Vector3(0.3f, 1, 0.3f));

        // Only direct children are counted, so the five prey give 5, while ShoutZone, AI and Gun,
        // nested under a prey, add nothing.
        return animals.transform.childCount;
    }

    static GameObject Prey(string name, GameObject animals, string tag)
    {
        // childCount is read before the new prey is added, so it is the prey's own index. Deer (0)
        // goes to x -12, SHEEP to -6, Duck to 0, Male to 6 and ArmyMan to 12, all at z 10.
        Vector3 position = new Vector3((animals.transform.childCount - 2) * 6, 0, 10);
        GameObject prey = Make(name, animals, position, tag);
        prey.AddComponent<Animator>();
        prey.AddComponent<Rigidbody>();
        prey.AddComponent<BoxCollider>();
        return prey;
    }

    /// <summary>
    /// An enemy's renderer and NPCEnemy, set up as its enemy script sets them up.
    /// </summary>
    static void Enemy(GameObject enemy)
    {
        enemy.AddComponent<SkinnedMeshRenderer>();
        enemy.AddComponent<RendrerPerformanceOptimization>();
        NPCEnemy npc = enemy.AddComponent<NPCEnemy>();
        // Both enemies, Male and ArmyMan, go through these same calls with the same numbers, and
        // getPlayer needs the player that Build has already made.
        npc.initializeComponents();
        npc.getPlayer();
        npc.setComponents(10);
        npc.setParameters(1, 3);
        npc.setAttackAttributes(20, 2);
    }

    static void BuildWorld()
    {
        // Three trigger volumes, each tagged for the scripts that check for it.
        Make("Sea", null, new Vector3(0, -2, 40), "Water").AddComponent<BoxCollider>().isTrigger = true;
        Make("Hill", null, new Vector3(-30, 0, 0), "Terrain").AddComponent<BoxCollider>().isTrigger = true;
        Make("MermaidHome", null, new Vector3(0, -5, 60), "MermaidHome").AddComponent<BoxCollider>().isTrigger = true;

        GameObject waypoints = Make("Waypoints", null, Vector3.zero);
        // WP0 and WP1 are children of Waypoints in that order, and CarMove receives the parent
        // object rather than the points themselves.
        Make("WP0", waypoints, new Vector3(20, 0, 20), "Waypoint").AddComponent<BoxCollider>().isTrigger = true;
        Make("WP1", waypoints, new Vector3(-20, 0, 20), "Waypoint").AddComponent<BoxCollider>().isTrigger = true;
        GameObject car = Make("Car", null, new Vector3(20, 0, -20), "Car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        car.AddComponent<CarMove>().PointsParent = waypoints;
        Make("FrontWheel", car, new Vector3(0, 0.3f, 1)).AddComponent<WheelRotate>();
        Make("BackWheel", car, new Vector3(0, 0.3f, -1)).AddComponent<WheelRotate>();
        // The horn zone lies at (20,0,0), halfway between the car's start at (20,0,-20) and WP0 at
        // (20,0,20).
        GameObject hornZone = Make("HornZone", null, new Vector3(20, 0, 0));
        hornZone.AddComponent<BoxCollider>().isTrigger = true;
        hornZone.AddComponent<HornAlert>();

        GameObject hydrant = Make("Hydrant", null, new Vector3(3, 0, -3));
        hydrant.AddComponent<BoxCollider>();
        HydrantWaterController hydrantWater = hydrant.AddComponent<HydrantWaterController>();
        hydrantWater.waterEffect = Make("HydrantWater", hydrant, Vector3.zero);
        // The hydrant's water starts inactive.
        hydrantWater.waterEffect.SetActive(false);

        // The whale dives a little as it swims, taking its rider under water.
        GameObject whale = Make("Whale", null, new Vector3(0, -1, 50), "Whale");
        // Translate in Update moves the whale along its own forward axis, which this 8-degree
        // pitch tilts down. At swimSpeed 5 it sinks about 0.7 and advances about 4.95 each second,
        // so a 10-second ride takes it from y -1 to about y -8.
        whale.transform.localEulerAngles = new Vector3(8, 0, 0);
        // The collider is a trigger, so the player entering and leaving it sets
        // Variables.isWhaleArea and shows or hides the ride button.
        whale.AddComponent<BoxCollider>().isTrigger = true;
        whale.AddComponent<HumpbackWhaleRideController>();

        // The sea creatures and quest holders that the hint arrow points at.
        GameObject sinkBoat = Make("SinkBoat", null, new Vector3(10, -4, 70));
        // The boat's name matches the area-4 entry of ARROW_TARGETS, and its mark carries a tag of
        // its own.
        Make("ExclamationMark", sinkBoat, new Vector3(0, 3, 0), "SinkBoatExclamationMark").AddComponent<ExclamationMarkController>();
        foreach (string creature in new string[] { "Dolphin", "Octopus", "Turtle", "RedSeaDragon" })
        {
            // The name is also the tag and matches ARROW_TARGETS. x is the name's length times 4,
            // less 30: Dolphin (7 letters) goes to -2, Turtle to -6 and RedSeaDragon to 18, all 3
            // down at z 80.
            GameObject seaCreature = Make(creature, null, new Vector3(creature.Length * 4 - 30, -3, 80), creature);
            // The sparkle is a child that neither plays on awake nor loops, so showSparkleEffect
            // plays it once.
            seaCreature.AddComponent<GoAndGetItemsController>().sparkleEffect = Effect("Sparkle", seaCreature, false, false);
        }
        // The name matches the fetching-quest entries in ARROW_TARGETS.
        GameObject questHolder = Make("QuestHolder", null, new Vector3(-10, 0, -10));
        questHolder.AddComponent<Animator>();
        questHolder.AddComponent<Rigidbody>();
        questHolder.AddComponent<AskItemController>().sparkleEffect = Effect("Sparkle", questHolder, false, false);
        NPCQuest quest = questHolder.AddComponent<NPCQuest>();
        quest.initializeComponents();
        quest.setParameters(1, 4);

        GameObject dog = Make("Dog", null, new Vector3(-3, 0, -2));
        dog.AddComponent<Animator>();
        dog.AddComponent<Rigidbody>();
        NPCAlly ally = dog.AddComponent<NPCAlly>();
        ally.initializeComponents();
        ally.getPlayer();
        // getPlayer runs during the build, so the player made earlier in Build must already exist
        // when BuildWorld runs.
        ally.setParameters(1, 3, 5, 2);
    }
}
