using UnityEngine;

/// <summary>
/// Kills the player when the animator leaves this state; each link in the chain is checked, since
/// any of them may already be gone.
/// </summary>
public class DisablePlayer : StateMachineBehaviour {
	//OnStateEnter is called before OnStateExit is called on any state inside this state machine
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    if(animator) {
      var charRootInfo = animator.gameObject.GetComponent<CharacterRootInfo>();
      if(charRootInfo && charRootInfo.BaseObject) {
        var playerController = charRootInfo.BaseObject.GetComponent<PlayerController>();
        if(playerController) {
          playerController.DoDeath();
        }
      }
    }
	}
}
