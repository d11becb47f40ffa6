/*
 * On entering its animator state, clears the named triggers and sets the named bools to false,
 * then deactivates the object that the animator object's CharacterRootInfo points to.
 */
using UnityEngine;
using System.Linq;

public class DisableEnemy : StateMachineBehaviour
{
  public string[] resetParametreNames;

  public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    var parametreArr = animator.parameters;
    CharacterRootInfo charRootInfo = animator.gameObject.GetComponent<CharacterRootInfo>();
    foreach(var param in parametreArr) {
      // Names that the animator does not have are never matched.
      if(param.type == AnimatorControllerParameterType.Trigger && resetParametreNames.Contains(param.name)) {
        animator.ResetTrigger(param.name);
      }
      if(param.type == AnimatorControllerParameterType.Bool && resetParametreNames.Contains(param.name)) {
        animator.SetBool(param.name, false);
      }
    }
    charRootInfo.BaseObject.SetActive(false);
  }
}
