/*
 * When the animator leaves this state, disables the WaypointSeeker on the BaseObject named by the
 * animator object's CharacterRootInfo, if that component exists.
 */
using UnityEngine;

public class StopTracking : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var cri = animator.gameObject.GetComponent<CharacterRootInfo>();
        if (cri)
        {
            cri.BaseObject.GetComponent<WaypointSeeker>().enabled = false;
        }
    }



}
