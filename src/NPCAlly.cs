/*
 * Moves an ally NPC that wanders in circles, follows the player or moves away. Each mover first
 * puts the animator in locomotion if it is not there already, then steps the Rigidbody forward by
 * speed × deltaTime. setParameters has to run first, or every speed stays 0. useAnimator decides
 * whether navigate touches the animator at all.
 */
using UnityEngine;

/// <summary>
/// The NPC that helps the player in the game (Example: Dog Ally)
/// </summary>
public class NPCAlly : NPC
{
    private float casualMoveSpeed;
    private float followMoveSpeed;
    private float escapeMoveSpeed;
    protected float turnSpeed;
    protected Vector3 turnAngle;

    private bool isAnimatorPresent;

    public void setParameters(float casualSpeed, float followSpeed, float escapeSpeed, float turnSpeed)
    {
        casualMoveSpeed = casualSpeed;
        followMoveSpeed = followSpeed;
        escapeMoveSpeed = escapeSpeed;
        this.turnSpeed = turnSpeed;

        // The (0, 30, 0) angle is normalized to (0, 1, 0), so each navigate call turns by
        // turnSpeed degrees about Y. The turn is per call and not scaled by time: turnSpeed 2
        // gives 2 degrees a frame.
        turnAngle.Set(0.0f, 30.0f, 0.0f);
    }

    public override void navigate()
    {
        if (isAnimatorPresent && !(NPCAnim.currentAnimationEquals("IsLocomotion")))
        {
            NPCAnim.locomotionAnimation();
        }

        // Wandering steps from the Rigidbody's position, while goAway and followPlayer step from
        // the Transform's.
        NPCRigidbody.MovePosition(NPCRigidbody.position + NPCTransform.forward * Time.deltaTime * casualMoveSpeed);       
        NPCRigidbody.MoveRotation(NPCRigidbody.rotation*Quaternion.Euler(turnAngle.normalized*turnSpeed));
    }

    public void goAway()
    {
        if(!NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }

		//Move away
        NPCRigidbody.MovePosition(NPCTransform.position + NPCTransform.forward * Time.deltaTime * escapeMoveSpeed);
    }

    public void followPlayer()
    {
        if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
        {
            NPCAnim.locomotionAnimation();
        }

        // The NPC turns toward the player first, so the step below follows the new forward
        // direction.
        UtilityFunctions.lookAtTarget(NPCTransform, playerTransform, turnSpeed);
        NPCRigidbody.MovePosition(NPCTransform.position + NPCTransform.forward * Time.deltaTime * followMoveSpeed);
    }

    public void useAnimator(bool toggle)
    {
        isAnimatorPresent = toggle;
    }
}
