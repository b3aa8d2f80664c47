/*
 * Runs a quest-giving NPC that switches between walking and idling. setParameters starts a
 * repeating toggle every walkInterval seconds, and navigate either walks forward or holds idle
 * based on isMove. Each time walking resumes, the NPC turns by a tween first.
 */
using UnityEngine;
using System.Collections;    //Array list namespace

/// <summary>
/// Used for NPCs giving the player quests
/// </summary>
public class NPCQuest : NPC
{
    private Vector3 rotationAngle;
    private float casualMoveSpeed;
    protected bool isMove;

    public void setParameters(float moveSpeed, float walkInterval)
    {
        casualMoveSpeed = moveSpeed;
        rotationAngle.Set(0.0f, 0.5f, 0.0f);

        // Each setParameters call adds one more repeating toggle, so calling it twice flips isMove
        // twice per interval.
        InvokeRepeating("changeMoveStatus", walkInterval, walkInterval);
        isMove = true;
    }

    public override void navigate()
    {
        if (isMove)
        {
            if (!NPCAnim.currentAnimationEquals("IsLocomotion"))
            {
                NPCAnim.locomotionAnimation();
            }
            // Translate moves along the NPC's local forward axis.
            NPCTransform.Translate(0, 0, casualMoveSpeed * Time.deltaTime);
        }
        else
        {
            if (!NPCAnim.currentAnimationEquals("IsIdle"))
            {
                NPCAnim.idleAnimation();
            }
        }
    }

    public virtual void giveChallenge(int areaID)
    {

    }

    public virtual void acceptChallenge(string obj)
    {

    }

    public void changeMoveStatus()
    {
        isMove = !isMove;

        if (isMove.Equals(true))
        {
            // iTween's RotateBy treats its amounts as whole turns, so 0.5 about Y is a half turn
            // over 1 second.
            iTween.RotateBy(NPCObject, rotationAngle, 1.0f);
        }
    }
}
