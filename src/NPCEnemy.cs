/*
 * Drives an enemy NPC with its own NPCHealth. setComponents must run before getHit or any
 * movement, since those use npcHealth and the HUD's EventHandler. Each hit updates the HUD enemy
 * bar, and the movers stop doing anything once the health reports death. deliverAttack passes
 * attackDamage to the player's Player component and plays the attack trigger.
 */
using UnityEngine;
using System.Collections;    //Array list namespace

/// <summary>
/// The NPC that the player can borrow health / coins / score from (Example: Nature Guy)
/// </summary>
public class NPCEnemy : NPC
{
    protected EventHandler eventHandler;
    protected NPCHealth npcHealth;

    private float casualMoveSpeed;
    private float chaseMoveSpeed;
    private float turnSpeed;
    private float verticalSinFactor;
    private Vector3 turnAngle;

    private int attackDamage;
    protected float attackDuration;
    protected float attackTimeStamp;

    /// <summary>
    /// The damage comes off the health, the enemy health bar shows what is left, and at no health
    /// the death animation plays.
    /// </summary>
    public virtual void getHit(int damage)
    {
        npcHealth.reduceHealth(damage);
        eventHandler.showEnemyHealthBar();
        eventHandler.setEnemyHealth(npcHealth.getCurrentHealth(), npcHealth.getTotalHealth());
        if (npcHealth.getDeathStatus())
        {
            NPCAnim.deathAnimation();
        }
    }

    public void setParameters(float casualSpeed, float chaseSpeed)
    {
        casualMoveSpeed = casualSpeed;
        chaseMoveSpeed = chaseSpeed;

        turnSpeed = 1.0f;
        turnAngle.Set(0.0f, 10.0f, 0.0f);
    }

    public void setComponents(int health)
    {
        // Requires an object tagged "Hud" that carries the EventHandler.
        eventHandler = GameObject.FindWithTag("Hud").GetComponent<EventHandler>(); //Used for updating healthmeter change on hit
        npcHealth = new NPCHealth(health);
    }

    public void setAttackAttributes(int attackDamage, float attackInterval)
    {
        this.attackDamage = attackDamage;
        attackDuration = attackInterval;
        // attackTimeStamp and attackDuration are set here for attack timing.
        attackTimeStamp = Time.time;
    }

    public void chasePlayer()
    {
        if (!npcHealth.getDeathStatus())
        {
            if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
            {
                NPCAnim.locomotionAnimation();
            }

            UtilityFunctions.lookAtTarget(NPCTransform, playerTransform, turnSpeed);
            NPCRigidbody.MovePosition(NPCTransform.position + NPCTransform.forward * Time.deltaTime * chaseMoveSpeed);
        }
    }

    public override void navigate()
    {
        if (!npcHealth.getDeathStatus())
        {
            if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
            {
                NPCAnim.locomotionAnimation();
            }

            NPCRigidbody.MovePosition(NPCTransform.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);
            // The (0, 10, 0) angle is normalized to (0, 1, 0), so each call turns about deltaTime
            // degrees, roughly 1 degree per second at any frame rate.
            NPCRigidbody.MoveRotation(NPCTransform.rotation * Quaternion.Euler(turnAngle.normalized*Time.deltaTime));
        }
    }

    public void verticalNavigation()
    {
        // A per-call vertical bob with height chaseMoveSpeed × sin(time × casualMoveSpeed). It is
        // not scaled by deltaTime, so it depends on the frame rate.
        NPCTransform.Translate(0, chaseMoveSpeed*Mathf.Sin(Time.time * casualMoveSpeed), 0);
    }

    public void deliverAttack(int playerHitTrigger)
    {
        playerObject.GetComponent<Player>().GetHit(attackDamage, playerHitTrigger);
        NPCAnim.attackAnimation();
    }
}
