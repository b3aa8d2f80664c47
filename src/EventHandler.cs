/*
 * Runs the in-level HUD. Awake and Start show the loading image, pick the prey-count background,
 * cache the player, its animator and the sprite references, and set the run, attack and health-bar
 * constants. LateUpdate then refills or drains the run bar each frame and hides the player health
 * bar a set time after the last hit. NPCs and other scripts call the public setters for health
 * bars, spell counts and prey count, and UI buttons drive the player's PlayerController.
 * setChallengeTimer starts a countdown that ends in failure at zero, unless StopTimerOnSuccess or
 * stopTimerOnFailure ends it first. State is shared through the static Variables and UserPrefs
 * fields, and every CancelInvoke here also drops pending attack and loading Invokes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class EventHandler : MonoBehaviour
{
    private GameObject player;
    public CanvasGroup triggerButtonPanel;
    public Image triggerButton;
    public Text preyCountLabel;

    //CHALLENGE TIMER PARAMETERS
    private int challengeTimer;
    /// <summary>
    /// The countdown's starting value, kept so decrementTimer can tell when half the time has gone.
    /// </summary>
    private int challengeTimerTotal;

    //BUTTON PARAMTERS
    private float attackTimeStamp;
    private float attackInterval;
    private bool isRepeatAttack;

    private float runBarIncreaseRate;
    private float runBarDecreaseRate;
    public Image runBar;

    private bool isRun;
    private bool isBoost;

    public CanvasGroup playerHealthPanel;
    public Image playerHealthBar;
    /// <summary>
    /// Seconds the player health bar stays up after the last recorded hit; Start sets it to 10.
    /// </summary>
    private float playerHealthDisplayDuration;
    /// <summary>
    /// Time of the last hit, set through setPlayerHitTimeStamp and compared in LateUpdate.
    /// </summary>
    private float playerHitTimeStamp;
    
    public CanvasGroup enemyHealthPanel;
    public Image enemyHealthBar;

    private float healthBarDecreaseFactor;
    private float healthBarIncreaseFactor;
    public Text fireSpellCounter;
    public Text thunderSpellCounter;

    public CanvasGroup tutorialChallengePanel;
    public Text tutorialDescription;

    public CanvasGroup bloodyScreen;

    Text timeText;
    public Texture2D thumbnail;
    public GameObject LoadingImage;

    public Sprite LevelTypeHuman;
    public Sprite LevelTypeAnimal;

    /// <summary>
    /// Set once per countdown when recording is allowed and half the time has passed, and cleared
    /// when the countdown runs out.
    /// </summary>
    bool snapshotTaken;
    /// <summary>
    /// Source of the trigger-button sprites used by SetBtnImage; Start makes sure it is set.
    /// </summary>
    ReferenceScript spriteReferences;
    GameObject feedplayer;
    /// <summary>
    /// Counts timeouts for the life of this component; decrementTimer uses it to show an ad on
    /// every second one.
    /// </summary>
    int adsStatus = 0;
    /// <summary>
    /// Found in Start; its KillIt flag opens and closes the kill window of SimpleAttack and
    /// JumpAttack.
    /// </summary>
    public NPCDetectorCougarEdition NPCDetectByCougar;
    private Animator playerAnimator;

    public bool IsRun
    {
        get
        {
            return isRun;
        }
        set
        {
            isRun = value;
        }
    }

    public bool IsBoost
    {
        get
        {
            return isBoost;
        }
        set
        {
            isBoost = value;
        }
    }

    void Awake()
    {
        // The loading image is shown at once and hidden half a second after Start by
        // FinishLoading.
        LoadingImage.SetActive(true);
        // Only HUMAN_KILLING gets the human background; every other level type gets the animal
        // one.
        if (Constants.currentLevelType.Equals(Constants.LevelType.HUMAN_KILLING))
        {
            GameObject.Find("bg_PreyCount").GetComponent<Image>().sprite = LevelTypeHuman;
        }
        else
        {
            GameObject.Find("bg_PreyCount").GetComponent<Image>().sprite = LevelTypeAnimal;
        }
    }

    // Use this for initialization
    void Start()
    {
        feedplayer = Instantiate(Resources.Load("uGUIMenus/FeedPlayer")) as GameObject;
        NPCDetectByCougar = FindObjectOfType<NPCDetectorCougarEdition>();

        SingeltonBase<SoundManager>.Instance.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);
        player = GameObject.FindWithTag("Player");

        // Reuses an existing object tagged "Referrer", or spawns one from Resources, so that
        // spriteReferences is set before SetBtnImage runs.
        if (GameObject.FindWithTag("Referrer") == null)
        {
            var referrerReferences = Instantiate(Resources.Load("Referrer")) as GameObject;
            spriteReferences = referrerReferences.GetComponent<ReferenceScript>();
        }
        else
        {
            spriteReferences = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
        }

        //ATTACK ATTRIBUTES SETUP
        attackInterval = 0.8f;
        attackTimeStamp = Time.time;

        //PLAYER HEALTH BAR PARAMETERS SETUP
        playerHealthDisplayDuration = 10f;
        playerHitTimeStamp = Time.time;

        Variables.isPlayerHealthBarShowing = false;
        Variables.isEnemyHealthBarShowing = false;

        //UI ATTRIBUTES SETUP
        isRun = false;
        isBoost = false;
        runBarIncreaseRate = 0.2f;
        runBarDecreaseRate = 0.1f;

		//UI HEALTH BAR INCREMENT PARAMETER
		healthBarDecreaseFactor=0.01f;
		healthBarIncreaseFactor=0.3f;

        //labels
        UpdateLabels();
        // Runs at start, so a level whose mission count is already 0 or less reports LevelComplete
        // at once.
        setPreyCount();

        //Thumbnail
        thumbnail = new Texture2D(250, 200);

        // The radar is enabled only after this fires.
        Invoke("FinishLoading", 0.5f);
        // playerAnimator is read only by SimpleAttack, JumpAttack and ResetAttack.
        playerAnimator = player.GetComponent<Animator>();
    }

    void LateUpdate()
    {
        if (isRepeatAttack)
        {
            Debug.LogError("Trying");
            attackTimeStamp = Time.time;
            player.GetComponent<PlayerController>().MeleeAttack();
        }

        // The bar shown on a hit hides playerHealthDisplayDuration seconds after the last hit.
        if (Variables.isPlayerHealthBarShowing)
        {
            if (Time.time > playerHealthDisplayDuration + playerHitTimeStamp)
            {
                hidePlayerHealthBar();
            }
        }

        // The bar refills only while the player is neither running nor boosting and the game is
        // not paused.
        if (!isRun && !isBoost && !Variables.isPaused)
        {
            if (runBar.fillAmount < 1.0f)
            {
                // Growth is in proportion to the current fill. At fill 0.5, a 0.02 s frame and
                // rate 0.2, it adds 0.5 × 0.02 × 0.2 = 0.002.
                runBar.fillAmount = runBar.fillAmount + (runBar.fillAmount * Time.deltaTime * runBarIncreaseRate);
            }
        }
        else
        {
            // Draining is also in proportion to the fill, at 0.1: at fill 0.5 and a 0.02 s frame
            // it drops 0.001. Once the fill reaches 0.03, or the game is paused while running or
            // boosting, the else branch clears both flags.
            if (runBar.fillAmount > 0.03 && !Variables.isPaused)
            {
                runBar.fillAmount = runBar.fillAmount - (runBar.fillAmount * Time.deltaTime * runBarDecreaseRate);
            }
            else
            {
                isBoost = false;
                isRun = false;
            }
        }
    }

    void FinishLoading()
    {
        LoadingImage.SetActive(false);
        // The radar on the main camera is switched on only here, after loading.
        Camera.main.GetComponent<Radar>().enabled = true;
    }

    public void blinkBloodyScreen()
    {
        // Takes the bloody overlay from alpha 0.75 down towards 0 over 3 seconds.
        StartCoroutine(fadeScreen(0.75f, 0.0f, 3));
    }

    IEnumerator fadeScreen(float startAlpha, float endAlpha, float duration)
    {
        // time runs from 0 to 1, and each step adds deltaTime / duration. With duration 3 the loop
        // lasts about 3 seconds.
        float speed = 1.0f / duration;
        float time = 0.0f;
        while (time < 1.0f)
        {
            bloodyScreen.alpha = Mathf.Lerp(startAlpha, endAlpha, time);
            yield return new WaitForFixedUpdate();
            time = time + (Time.deltaTime * speed);
        }
    }

    //PLAYER HEALTH BAR
    public void showPlayerHealthBar()
    {
        Variables.isPlayerHealthBarShowing = true;
        playerHealthPanel.alpha = 1f;
    }

    public void hidePlayerHealthBar()
    {
        Variables.isPlayerHealthBarShowing = false;
        playerHealthPanel.alpha = 0f;
    }

    public void setPlayerHealth(int currentHealth, int totalHealth)
    {
        // A totalHealth of 0 gives NaN or infinity, not an exception, because of the float
        // division.
        playerHealthBar.fillAmount = (float)currentHealth / totalHealth;
    }

    public void setPlayerHitTimeStamp()
    {
        playerHitTimeStamp = Time.time;
    }

    //ENEMY HEALTH BAR
    public void showEnemyHealthBar()
    {
        Variables.isEnemyHealthBarShowing = true;
        enemyHealthPanel.alpha = 1f;
    }

    public void hideEnemyHealthBar()
    {
        Variables.isEnemyHealthBarShowing = false;
        enemyHealthPanel.alpha = 0f;
    }

    public void setEnemyHealth(int currentHealth, int totalHealth)
    {
        // The cast to float keeps the division from truncating: 30 of 120 gives 0.25, not 0.
        enemyHealthBar.fillAmount = (float) currentHealth / totalHealth;
    }

    public void ToggleTutorialPanel(float toggleValue)
    {
        tutorialChallengePanel.alpha = toggleValue;
    }

    public void SetNewTutorialDescription(int tutorialID)
    {
        // tutorialID must be a valid index into TUTORIAL_DESCRIPTION.
        tutorialDescription.text = Constants.TUTORIAL_DESCRIPTION[tutorialID];
    }

    /// <summary>
    /// spellID 0 is fire and 1 is thunder, and any other ID changes nothing. Consuming never takes
    /// a count below 0, and restoring has no upper limit. Each change also rewrites that spell's
    /// label.
    /// </summary>
    public void setSpellCounter(int spellID, bool spellConsume)
    {
        if(spellConsume)
        { 
            if(spellID.Equals(0))
            {
                if(UserPrefs.fireSpellCounter > 0)
                {
                    UserPrefs.fireSpellCounter--;
                    fireSpellCounter.text = UserPrefs.fireSpellCounter.ToString();
                }
            }
            else if(spellID.Equals(1))
            {
                if(UserPrefs.thunderSpellCounter > 0)
                {
                    UserPrefs.thunderSpellCounter--;
                    thunderSpellCounter.text = UserPrefs.thunderSpellCounter.ToString();
                }
            }
        }
        else
        {
            if(spellID.Equals(0))
            {
                UserPrefs.fireSpellCounter ++;
                fireSpellCounter.text = UserPrefs.fireSpellCounter.ToString();
            }
            else if(spellID.Equals(1))
            {
                UserPrefs.thunderSpellCounter ++;
                thunderSpellCounter.text = UserPrefs.thunderSpellCounter.ToString();
            }
        }
    }

    public void UpdateLabels()
    {
        fireSpellCounter.text = UserPrefs.fireSpellCounter.ToString();
        thunderSpellCounter.text = UserPrefs.thunderSpellCounter.ToString();
    }

	public void stopTimerOnFailure()
    {
        Variables.questSuccessful = false;
		// The no-argument CancelInvoke stops every pending Invoke on this component: the
		// countdown, FinishLoading, and the attack resets.
		CancelInvoke();

		GameObject.FindWithTag ("bg_Time").GetComponent<CanvasGroup>().alpha= 0;
        Instantiate(Resources.Load("uGUIMenus/QuestPickPanel")); 
     }
    public void StopTimerOnSuccess()
    {
        Variables.questSuccessful = true;

        // CancelInvoke has to come before the Invoke below, or it would cancel LoadQuestComplete
        // as well.
        CancelInvoke();

        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelCompleteReward");
        GameObject.FindWithTag("bg_Time").GetComponent<CanvasGroup>().alpha = 0;
        Invoke("LoadQuestComplete", 2.0f);
    }

    void LoadQuestComplete()
    {
        // The area and challenge IDs index the reward tables, which must hold an entry for this
        // pair.
        int areaID = Variables.currentChallengeArea;
        int challengeID = Variables.selectedChallengeID;
        var questCompleteObject = Instantiate(Resources.Load("uGUIMenus/QuestComplete")) as GameObject;
        // The QuestComplete prefab's second child must hold "coins" and "gems", each with its Text
        // as first child.
        var child = questCompleteObject.transform.GetChild(1);


        int challengeScore = Constants.CHALLENGE_SCORES[areaID][challengeID];
        int challengeCoins = Constants.CHALLENGE_COINS[areaID][challengeID];
        int challengeGems = Constants.CHALLENGE_GEMS[areaID][challengeID];     
   
        Transform coins = child.FindChild("coins");
        Transform gems = child.FindChild("gems");

        coins.GetChild(0).gameObject.GetComponent<Text>().text = challengeCoins.ToString();
        gems.GetChild(0).gameObject.GetComponent<Text>().text = challengeGems.ToString(); 

        // The score is added to the totals but is not shown on the panel. Save stores the new
        // totals at once.
        UserPrefs.totalScore+= challengeScore;
        UserPrefs.totalCoins += challengeCoins;
        UserPrefs.totalGems += challengeGems;

        UserPrefs.Save();

        UpdateLabels();
    }

    /// <summary>
    /// Called once per second by setChallengeTimer. The zero check comes before the decrement, so
    /// from 60 the first call shows 0:59, a later call shows 0:00, and the call after that fails
    /// the quest.
    /// </summary>
    void decrementTimer()
    {
        // Integer halving: a total of 91 gives 45, so this fires when the timer first drops below
        // 45.
        if (UserPrefs.canRecord && challengeTimer < challengeTimerTotal / 2 && !snapshotTaken)
        {
            snapshotTaken = true;
        }

        if (challengeTimer <= 0)
        {
            snapshotTaken = false;
            // Clears the repeating call so that the failure steps run only once.
            CancelInvoke();
            SingletonForScripts<ChallengeManager>.Instance.showChallenges();
            Variables.questSuccessful = false;
            Instantiate(Resources.Load("uGUIMenus/QuestPickPanel"));
            GameObject.FindWithTag("bg_Time").GetComponent<CanvasGroup>().alpha = 0;
            
            string areaType = string.Empty;
            if (Variables.currentChallengeArea == 0 || Variables.currentChallengeArea == 1 || Variables.currentChallengeArea == 2 || Variables.currentChallengeArea == 5) { areaType = "Indoor"; } else { areaType = "Outdoor"; }
            SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelFailed"+UserPrefs.currentLevel);
            adsStatus++;

            // adsStatus is raised just above, so the ad shows on the 2nd, 4th, 6th and later
            // timeouts.
            if (adsStatus % 2 == 0 && adsStatus != 0)
            {
                SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
            }

        }
        else
        {
            // While paused the repeating call still fires but the time does not go down.
            if (!Variables.isPaused)
            {
                challengeTimer--;
                UpdateTimerText();
            }
        }
    }

    public void setChallengeTimer()
    {
        //For showing time limit
        challengeTimer = Constants.CHALLENGE_TIMER[Variables.currentChallengeArea][Variables.selectedChallengeID];

        //For showing the countdown timer
        challengeTimerTotal = challengeTimer;
        // Starts right away and repeats every second until a CancelInvoke stops it.
        InvokeRepeating("decrementTimer", 0, 1);
    }

    public void ShowTriggerButton()
    {
        // The sprites are chosen before the panel is shown, so they match the current area flag.
        SetBtnImage();
        triggerButtonPanel.alpha = 1.0f;
        triggerButtonPanel.interactable = true;
        triggerButtonPanel.blocksRaycasts = true;
    }

    public void HideTriggerButton()
    {
        triggerButtonPanel.alpha = 0.0f;
        triggerButtonPanel.interactable = false;
        triggerButtonPanel.blocksRaycasts = false;
    }

    public void OnTriggerPress()
    {
        // Checks the flags in the same order as SetBtnImage, whale first. Only the whale branch
        // acts.
        if(Variables.isWhaleArea)
        {
            GameObject.FindWithTag("Whale").GetComponent<HumpbackWhaleRideController>().StartRide();
        }
        else if (Variables.isSitArea)
        {
        }
        else if (Variables.isSleepArea)
        {
        }
    }

    public void OnTopButtonDown()
    {
    }

    public void OnTopButtonUp()
    {
    }

    public void OnBottomButtonDown()
    {
    }

    public void OnBottomButtonUp()
    {
    }

	public void OnAttackDown()
	{
        player.GetComponent<PlayerController>().MeleeAttack();

        // The attack opens the detector's kill window; DisbaleKillIt closes it on the level's
        // detector, the same one that DisableKillIt clears.
        Invoke("DisbaleKillIt", 1.042f);
    }
    
    void DisbaleKillIt()
    {
        FindObjectOfType<NPCDetector>().KillIt = false;
    }

    public void OnAttackUp()
    {
        isRepeatAttack = false;
    }

    public void OnFireBallSpellCastClick()
    {
        castSpell(0, UserPrefs.fireSpellCounter, "Spells/FireBall");
    }

    public void OnThunderBallSpellCastClick()
    {
        castSpell(1, UserPrefs.thunderSpellCounter, "Spells/ThunderBall");
    }

    /// <summary>
    /// With a spell of that kind left, makes it at the player, facing the player's way, throws it
    /// and consumes it; with none left, nothing happens.
    /// </summary>
    void castSpell(int spellID, int spellsLeft, string spellPath)
    {
        if (spellsLeft > 0)
        {
            var spell = Instantiate(Resources.Load(spellPath), player.transform.position, player.transform.rotation) as GameObject;
            spell.GetComponent<Spell>().throwSpell();
            setSpellCounter(spellID, true);
        }
    }

    public void OnResetClick()
    {
        Application.LoadLevel("mountain_lion");
    }

    public void OnPauseClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.PAUSEMENU);
        SingeltonBase<AdsManager>.Instance.DisplayAd();
    }

    public void OnRunBtnClick()
    {
        // Each press hides the "ChaseToKill" hint if it is still in the scene.
        if (GameObject.Find("ChaseToKill"))
        {
            GameObject.Find("ChaseToKill").GetComponent<Image>().enabled = false;
            GameObject.Find("ChaseToKill").transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        }
        if (!isRun)
        {
            // On water the player swims both when starting and when stopping a run, and only isRun
            // changes.
            if (!player.GetComponent<PlayerIsOnLandOrWater>().OnWater)
            {
                player.GetComponent<PlayerController>().run();
            }
            else
            {
                player.GetComponent<PlayerController>().swim();
            }
            isRun = true;
            // isRun is copied to PlayerIsOnLandOrWater so that both components agree on the run
            // state.
            player.GetComponent<PlayerIsOnLandOrWater>().isRun = true;
        }
        else
        {
            isRun = false;
            if (!player.GetComponent<PlayerIsOnLandOrWater>().OnWater)
            {
                player.GetComponent<PlayerController>().walk();
            }
            else
            {
                player.GetComponent<PlayerController>().swim();
            }
            player.GetComponent<PlayerIsOnLandOrWater>().isRun = false;
        }                
    }

    public void OnCameraBtnClick()
    {
        var preference = UserPrefs.currentCameraControl + 1;

        // Cycles 1 through 8: 8 becomes 9 and wraps to 1, and a stored value below 0 also resets
        // to 1.
        if(preference > 8 || preference < 1)
        {
            preference = 1;
        }

        // The new preference is stored before SetCameraAngle is called.
        UserPrefs.currentCameraControl = preference;

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

        Camera.main.GetComponent<SmoothFollow>().SetCameraAngle();
    }

    void ShowAd()
    {
        SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
    }

    void UpdateTimerText()
    {
        int displayTime = challengeTimer;

        // For 125 seconds, minutes is 2 and seconds is 5, padded below to "2:05".
        int minutes = displayTime / 60;

        int seconds = displayTime % 60;

        var minuteString = minutes.ToString();
        var secondString = seconds.ToString();

        if(seconds < 10)
        {
            secondString = "0"+seconds.ToString();
        }

        string timeString = minuteString + ":" + secondString;

        GameObject.FindWithTag("lbl_TimeHUD").GetComponent<Text>().text = timeString;
    }

    void SetBtnImage()
    {
        string normaltriggerButtonLabel = string.Empty;
        string pressedtriggerButtonLabel = string.Empty;
        // The first set flag in whale, sit, sleep order picks the sprite pair.
        if (Variables.isWhaleArea)
        {
            normaltriggerButtonLabel = "ride-on-whale-up";
            pressedtriggerButtonLabel = "ride-on-whale-p";
        }
        else if (Variables.isSitArea)
        {
            normaltriggerButtonLabel = "sitting-on-sofa-up";
            pressedtriggerButtonLabel = "sitting-on-sofa-p";
        }
        else if (Variables.isSleepArea)
        {
            normaltriggerButtonLabel = "sleep-up";
            pressedtriggerButtonLabel = "sleep-p";
        }

        Sprite triggerNormalImage = spriteReferences.GetSprite(normaltriggerButtonLabel);
        Sprite triggerPressedImage = spriteReferences.GetSprite(pressedtriggerButtonLabel);

        // Requires an Image and a Button on the triggerButton object.
        triggerButton.GetComponent<Image>().sprite = triggerNormalImage;

        // A fresh SpriteState sets only the pressed sprite and leaves the other transition sprites
        // empty.
        SpriteState triggerSpriteState = new SpriteState();

        triggerSpriteState.pressedSprite = triggerPressedImage;

        triggerButton.GetComponent<Button>().spriteState = triggerSpriteState;
    }

    public void setPreyCount()
    {
        // Negative counts are clamped to 0 before they are shown.
        if(Variables.currentMissionCount <= 0)
        {
            Variables.currentMissionCount = 0;
        }

        preyCountLabel.text = Variables.currentMissionCount.ToString();

        if(Variables.currentMissionCount <= 0)
        {
            Camera.main.GetComponent<GameOverManager>().LevelComplete();
        }
    }

	public void updateHealthBar()
	{

		// Each call adds a fixed 0.3 to the displayed player health fill.
		playerHealthBar.fillAmount+=healthBarIncreaseFactor;
	}
    public void StopEverything()
    {
        // Stops the countdown and every other pending Invoke on this component.
        CancelInvoke();
    }
    public void SimpleAttack()
    {
        playerAnimator.SetBool("NormalAttack", true);
        // The NormalAttack bool is cleared again after 0.4 s, while KillIt stays open for 1 s.
        Invoke("ResetAttack", 0.4f);
        NPCDetectByCougar.KillIt = true;
        // A pending DisableKillIt is not cancelled by a new attack. A SimpleAttack followed 0.5 s
        // later by a JumpAttack ends the jump's window at the first call, 0.5 s in.
        Invoke("DisableKillIt", 1f);
    }
    void ResetAttack()
    {
        playerAnimator.SetBool("NormalAttack", false);
    }
    /// <summary>
    /// Starts the player's jump. JumpAttack never clears its animator bool here; only KillIt is
    /// reset, after 0.8 s.
    /// </summary>
    public void JumpAttack()
    {
        PlayerController playerController = player.GetComponent<PlayerController>();
        // The Jump coroutine runs on the PlayerController, so it is tied to that component and not
        // to this one.
        playerController.StartCoroutine(playerController.Jump());
        playerAnimator.SetBool("JumpAttack", true);
        NPCDetectByCougar.KillIt = true;
        Invoke("DisableKillIt", 0.8f);
    }

    public void NormalAttack()
    {
       
    }

    void DisableKillIt()
    {
        NPCDetectByCougar.KillIt = false;
    }

}
