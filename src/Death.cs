using UnityEngine;

/// <summary>
/// Clears the Death flag on entry so the death transition fires only once.
/// </summary>
public class Death : StateMachineBehaviour {

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("Death", false);
    }
}
