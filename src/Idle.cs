using UnityEngine;

/// <summary>
/// Clears Attack on entry so the idle state does not re-trigger an attack.
/// </summary>
public class Idle : StateMachineBehaviour {

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("Attack", false);
    }
}
