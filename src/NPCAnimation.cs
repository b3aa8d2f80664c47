/*
 * Wraps an NPC's Animator and sets its bool parameters in groups, so that idle, locomotion or
 * death is the one flag raised, while attack is fired as a trigger. currentAnimationEquals reports
 * the value of a bool parameter, not the state that is actually playing. The NPC movers read it to
 * avoid setting the same state again each frame.
 */
using UnityEngine;

/// <summary>
/// Handles animations of the NPC
/// </summary>
public class NPCAnimation
{
    private Animator NPCAnim;

    public NPCAnimation(Animator animator)
    {
        NPCAnim = animator;
    }

    public void turnOnAnimator()
    {
        NPCAnim.enabled = true;
    }

    public void turnOffAnimator()
    {
        NPCAnim.enabled = false;
    }

    public bool currentAnimationEquals(string animationState)
    {
        return NPCAnim.GetBool(animationState);
    }

    public float currentAnimationBlendEquals(string animationState)
    {
        return NPCAnim.GetFloat(animationState);
    }

    public void idleAnimation()
    {
        NPCAnim.SetBool("IsIdle", true);
        NPCAnim.SetBool("IsLocomotion", false);
        NPCAnim.SetBool("IsAttack", false);
    }

    public void locomotionAnimation()
    {
        NPCAnim.SetBool("IsIdle", false);
        NPCAnim.SetBool("IsLocomotion", true);
        NPCAnim.SetBool("IsAttack", false);
    }

    public void moveAnimation()
    {
        NPCAnim.SetBool("IsIdle", false);
        // Raises IsMove and leaves IsLocomotion as it was.
        NPCAnim.SetBool("IsMove", true);
        NPCAnim.SetBool("IsAttack", false);
    }

    public void setLocomotionSpeed(float speed)
    {
        // Writes the "Speed" float, which the controller can read for locomotion blending.
        NPCAnim.SetFloat("Speed", speed);
    }

    public void attackAnimation()
    {
        NPCAnim.SetTrigger("IsAttack");
    }

    public void deathAnimation()
    {
        NPCAnim.SetBool("IsIdle", false);
        NPCAnim.SetBool("IsLocomotion", false);
        NPCAnim.SetBool("IsAttack", false);
        NPCAnim.SetBool("IsDeath", true);
    }

    private bool isAnimationAvailable(string layerName, string animationName)
    {
        return NPCAnim.HasState(NPCAnim.GetLayerIndex(layerName), Animator.StringToHash(animationName));
    }
}
