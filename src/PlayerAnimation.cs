using UnityEngine;

/// <summary>
/// Handles the locomotion animations of the player. Each sets its own flag; the animator's states
/// clear the others when they are entered.
/// </summary>
public class PlayerAnimation
{
    private Animator playerAnimator;

    public PlayerAnimation(Animator animator)
    {
        playerAnimator = animator;
    }

    public void RunAnimation()
    {
        playerAnimator.SetBool("Run", true);
    }

    public void SwimAnimation()
    {
        playerAnimator.SetBool("Swim", true);
    }

    public void WalkAnimation()
    {
        playerAnimator.SetBool("Walk", true);
    }
}
