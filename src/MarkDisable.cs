using UnityEngine;

/// <summary>
/// Entering this state fires the animator's "Disable" trigger, which the controller must define.
/// </summary>
public class MarkDisable : StateMachineBehaviour {
  //OnStateEnter is called before OnStateExit is called on any state inside this state machine
  override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    animator.SetTrigger("Disable");
  }
}
