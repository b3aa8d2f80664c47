using UnityEngine;

/// <summary>
/// Clears Run on entry so the walk state stays in control.
/// </summary>
public class WalkForNPC : StateMachineBehaviour {

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("Run", false);
    }
}
