using UnityEngine;

/// <summary>
/// The base of the playable animal: its components, its movement from the joystick, its attack
/// and the hits it takes from enemies.
/// </summary>
public class Player : MonoBehaviour
{
    protected Rigidbody playerRigidbody;
    protected PlayerAnimation playerAnimation;

    /// <summary>
    /// Set by the subclass: the forward step, the backward step (negative) and the turn in degrees,
    /// each per frame at full joystick input.
    /// </summary>
    protected float speed;
    protected float backSpeed;
    protected float rotateSpeed;

    private const int totalHealth = 100;
    private string horizontalAxis;
    private string verticalAxis;

    protected void InitializeComponents()
    {
        playerRigidbody = GetComponent<Rigidbody>();
        playerAnimation = new PlayerAnimation(GetComponent<Animator>());
    }

    /// <summary>
    /// The on-screen joystick reaches the game through these two input axes.
    /// </summary>
    protected void InitializeJoystick()
    {
        horizontalAxis = "Horizontal";
        verticalAxis = "Vertical";
    }

    /// <summary>
    /// Turns by the joystick's horizontal input and steps along the new forward by its vertical
    /// input: forward at speed, twice that while running, backward at backSpeed.
    /// </summary>
    protected void NavigatePlayer()
    {
        float horizontal = Input.GetAxis(horizontalAxis);
        float vertical = Input.GetAxis(verticalAxis);

        float step = vertical * speed;
        if (vertical < 0)
        {
            step = -vertical * backSpeed;
        }
        else if (GetComponent<PlayerIsOnLandOrWater>().isRun)
        {
            step = step * 2;
        }

        playerRigidbody.MoveRotation(playerRigidbody.rotation * Quaternion.Euler(0, horizontal * rotateSpeed, 0));
        playerRigidbody.MovePosition(playerRigidbody.position + transform.forward * step);
    }

    /// <summary>
    /// Starts the attack animation and lets the detector kill what it touches until the HUD closes
    /// the window again.
    /// </summary>
    public void Attack()
    {
        GetComponent<Animator>().SetBool("Attack", true);
        GetComponentInChildren<NPCDetector>().KillIt = true;
    }

    /// <summary>
    /// An enemy's hit: the damage comes off the health that the HUD's bar shows out of 100, the
    /// health bar and the bloody screen are shown, and at no health the level fails. A hitTrigger
    /// other than 0 also plays the hit animation.
    /// </summary>
    public void GetHit(int damage, int hitTrigger)
    {
        EventHandler eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
        int health = Mathf.RoundToInt(eventHandler.playerHealthBar.fillAmount * totalHealth) - damage;

        eventHandler.setPlayerHealth(health, totalHealth);
        eventHandler.showPlayerHealthBar();
        eventHandler.setPlayerHitTimeStamp();
        eventHandler.blinkBloodyScreen();

        if (hitTrigger != 0)
        {
            GetComponent<Animator>().SetBool("GetHit", true);
        }
        if (health <= 0)
        {
            Camera.main.GetComponent<GameOverManager>().LevelFail();
        }
    }
}
