using UnityEngine;

/// <summary>
/// Clears Walk on entry so the run state is not pulled back to walking.
/// </summary>
public class RunForNPC : StateMachineBehaviour {

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("Walk", false);
    }
}
