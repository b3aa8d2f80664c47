using UnityEngine;

/// <summary>
/// Animator state hook that currently does nothing on enter or exit.
/// </summary>
public class BiteLow : StateMachineBehaviour {

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

	// OnStateExit is called before OnStateExit is called on any state inside this state machine
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }
}
