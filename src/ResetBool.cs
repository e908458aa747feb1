/*
 * On entering its animator state, sets the bool named by isInteractingBool to isInteractingStatus.
 */
using UnityEngine;

public class ResetBool : StateMachineBehaviour
{

    public string isInteractingBool;
    public bool isInteractingStatus;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool(isInteractingBool,isInteractingStatus);
    }

}
