using UnityEngine;

/// <summary>
/// Resets NormalAttack when the state ends, making the button-set flag act as a one-shot trigger.
/// </summary>
public class NormalAttack : StateMachineBehaviour {

     // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
     override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
     }

     // OnStateExit is called before OnStateExit is called on any state inside this state machine
     override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
         animator.SetBool("NormalAttack", false);
     }
}
