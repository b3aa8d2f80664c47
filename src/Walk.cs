using UnityEngine;

/// <summary>
/// Entering walk clears every other locomotion and bite flag, leaving walk as the only active one.
/// </summary>
public class Walk : StateMachineBehaviour {

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("Run", false);
        animator.SetBool("Swim", false);
        animator.SetBool("GetHit", false);
        animator.SetBool("BiteLow", false);
        animator.SetBool("BiteHigh", false);
    }
}
