using UnityEngine;

/// <summary>
/// Entering run clears bite, walk, swim and hit flags so only running remains set.
/// </summary>
public class setRunTrue : StateMachineBehaviour {

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("BiteLow", false);
        animator.SetBool("BiteHigh", false);
        animator.SetBool("Walk", false);
        animator.SetBool("Swim", false);
        animator.SetBool("GetHit", false);
    }
}
