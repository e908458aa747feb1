/*
 * Clears the animator's isJumping bool when its state exits, which ends the jump for
 * PlayerManager.
 */
using UnityEngine;

public class ResetJumping : StateMachineBehaviour
{
  

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("isJumping",false);
    }

    

}
