/*
 * Drives the player on top of the Player base class: each frame NavigatePlayer runs only while the
 * game is in GAMEPLAY and isBusy is false. Jump, SkidPlayer and CarHit set isBusy and schedule a
 * timed reset with Invoke, and SetFree, ResetSkid or ResetIdle clears it, so each action locks
 * movement for a fixed time. Skids lower the health bar image found in Start, and an emptied bar
 * fails the level through GameOverManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : Player
{ //player controll movement logic


    /// <summary>
    /// Set by jumps, skids and car hits; while true, Update skips navigation.
    /// </summary>
    private bool isBusy;
    public bool isAttack;
    private bool isJump;
    private bool isRun;
    /// <summary>
    /// Guards SkidPlayer so a skid already under way costs no further health.
    /// </summary>
    private bool isSkid;

    /// <summary>
    /// Found by name in Start; setHealth reads its Image fill, so Start must run before the first
    /// skid.
    /// </summary>
    GameObject healthBar;
    float regenerateEnergyDelay;
    float regenerateTimeStamp;
    float cameraSwitchDelay;
    float cameraSwitchTimeStamp;
    bool hasTakenTimeStamp;
    bool hasCameraSwitched;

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

    GameObject Animals;
    /// <summary>
    /// GameObject.Find only returns active objects, so AnimalsObjects must be active when the scene
    /// loads; it is hidden here and shown again 5 s later.
    /// </summary>
    void Awake()
    {
        Animals = GameObject.Find("AnimalsObjects");
        Animals.SetActive(false);
        Invoke("ShowAnimals", 5);
    }
    void ShowAnimals()
    {
        Animals.SetActive(true);
    }
    // Use this for initialization
    void Start()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevStart" + UserPrefs.currentLevel);
        healthBar = GameObject.Find("bar_HealthFill1");
        isSkid = false;
        speed = 0.06f;
        backSpeed = -0.0125f;
        rotateSpeed = 0.6f;
        regenerateEnergyDelay = 1f;
        regenerateTimeStamp = Time.time;

        cameraSwitchDelay = 15f;
        cameraSwitchTimeStamp = Time.time;

        InitializeJoystick();
        InitializeComponents();
        isBusy = false;
        isAttack = false;
        isJump = false;

        hasTakenTimeStamp = false;
        hasCameraSwitched = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isBusy)
        {
            if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
            {//if the user is playing the game we navigate the player
                NavigatePlayer();
            }
        }
    }

    void LateUpdate()
    {
        if (Time.time > regenerateEnergyDelay + regenerateTimeStamp)
        {
            regenerateTimeStamp = Time.time;
        }
    }



    /// <summary>
    /// An iterator, so it only runs when started with StartCoroutine. Gravity is off and isBusy is
    /// on for 1.1 s while the box collider centre rises to y 2.1 at 4 units per second and sinks
    /// back; from a centre at y 1.0 the rise takes about 0.275 s.
    /// </summary>
    public System.Collections.IEnumerator Jump()
    {
        float jumpTime = 1.1f;
        float noGravityTime = 1.1f;

        playerRigidbody.useGravity = false;

        isBusy = true;
        isJump = true;
        BoxCollider collider = GetComponent<BoxCollider>();
        Invoke("SetFree", jumpTime);
        Invoke("TurnOnGravity", noGravityTime);

        float colliderTranslateSpeed = 4.0f;
        float originalColliderY = collider.center.y;
        float colliderYOffset = originalColliderY;
        float targetColliderY = 2.1f;
        bool upDirection = true;

        // Only a SetFree call clears isJump and ends this loop.
        while (isJump)
        {
            if (upDirection)
            {
                // Each step writes the offset before adding to it, so the last centre written is
                // the last value below 2.1.
                if (colliderYOffset < targetColliderY)
                {
                    collider.center = new Vector3(collider.center.x, colliderYOffset, collider.center.z);
                    colliderYOffset = colliderYOffset + Time.deltaTime * colliderTranslateSpeed;
                }

                else
                {
                    upDirection = false;
                }
            }
            else
            {
                // Once back at or below the start height the centre stays put and the loop only
                // waits for SetFree.
                if (colliderYOffset > originalColliderY)
                {
                    collider.center = new Vector3(collider.center.x, colliderYOffset, collider.center.z);
                    colliderYOffset = colliderYOffset - Time.deltaTime * colliderTranslateSpeed;
                }

            }
            yield return new WaitForFixedUpdate();
        }

        // Restores the exact start height, since the descent stops on a value just above it.
        collider.center = new Vector3(collider.center.x, originalColliderY, collider.center.z);

    }



    void TurnOnGravity()
    {
        playerRigidbody.useGravity = true;
    }

    /// <summary>
    /// End point of the jump timer. It clears all three flags.
    /// </summary>
    void SetFree()
    {
        isBusy = false;
        isJump = false;
        isAttack = false;
    }

    void MoveBackCamera()
    {
        GameObject managerGameObject = GameObject.FindWithTag("Manager");
        managerGameObject.GetComponent<CameraPositionController>().ResetCamera();
    }

    public void MeleeAttack()
    {
        float attackTime = .32f;

        // isAttack blocks re-entry until ResetAttack runs 0.32 s later.
        if (!isAttack)
        {
            isAttack = true;
            Attack();
            Invoke("ResetAttack", attackTime);
        }


    }

    /// <summary>
    /// End point of the attack timer. It clears the attack alone, so a jump or skid under way goes
    /// on.
    /// </summary>
    void ResetAttack()
    {
        isAttack = false;
    }



    public void run()
    {
        playerAnimation.RunAnimation();
    }

    public void swim()
    {
        playerAnimation.SwimAnimation();
    }

    public void walk()
    {
        playerAnimation.WalkAnimation();

    }



    public void playAttackSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
    }
    /// <summary>
    /// Health is cut only when not already skidding, but every call schedules its own ResetSkid, so
    /// the earliest one ends the skid: calls at 0 s and 1.5 s cut health once and free the player
    /// at 2 s.
    /// </summary>
    public void SkidPlayer()
    {
        if (!isSkid)
        {
            setHealth();
        }

        this.gameObject.GetComponent<PlayerRunningEffectController>().playSkidEffect(); //play skid effect

        isBusy = true;
        isSkid = true;
        Invoke("ResetSkid", 2);
    }

    /// <summary>
    /// Ignored outside GAMEPLAY; plays the death animation and locks movement for 1.5 s without
    /// touching health.
    /// </summary>
    public void CarHit()
    {
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            GetComponent<Animator>().SetBool("IsDeath", true);
            GetComponent<Animator>().SetFloat("MovementFactor", 0);
            this.gameObject.GetComponent<PlayerRunningEffectController>().playSkidEffect(); //play skid effect
            isBusy = true;
            isSkid = true;
            Invoke("ResetIdle", 1.5f);
        }

    }
    void ResetIdle()
    {
        GetComponent<Animator>().SetBool("IsIdle", true);
        GetComponent<Animator>().SetBool("IsDeath", false);
        isBusy = false;
        isSkid = false;
        this.gameObject.GetComponent<PlayerRunningEffectController>().stopSkidEffect();

    }
    /// <summary>
    /// Clears the skid and both attack animator flags and frees movement; isAttack is left to
    /// ResetAttack.
    /// </summary>
    void ResetSkid()
    {

        this.gameObject.GetComponent<Animator>().SetBool("IsSkid", false);
        this.gameObject.GetComponent<Animator>().SetBool("JumpAttack", false);
        this.gameObject.GetComponent<Animator>().SetBool("NormalAttack", false);
        this.gameObject.GetComponent<Animator>().SetFloat("MovementFactor", 0.001f);
        this.gameObject.GetComponent<PlayerRunningEffectController>().stopSkidEffect();
        isBusy = false;
        isSkid = false;
    }
    void ResetHit()
    {
        GetComponent<Animator>().SetBool("IsHit", false);
    }

    /// <summary>
    /// Above 0.2 the fill drops by 0.15 with a 0.1 s hit animation; otherwise it is set to 0 and
    /// the level fails. From a full bar of 1 the fill goes 0.85, 0.70, 0.55, 0.40, about 0.25,
    /// about 0.10, so the seventh call fails the level.
    /// </summary>
    public void setHealth()
    {
        if (healthBar.GetComponent<Image>().fillAmount > 0.2f)
        {
            GetComponent<Animator>().SetBool("IsHit", true);
            Invoke("ResetHit", 0.1f);
            healthBar.GetComponent<Image>().fillAmount -= 0.15f;
        }
        else
        {
            healthBar.GetComponent<Image>().fillAmount = 0;
            Camera.main.GetComponent<GameOverManager>().LevelFail();
        }
    }

    private void PlayAttackSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
    }

    private void PlayEatSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYEREATSOUND);
    }
}
