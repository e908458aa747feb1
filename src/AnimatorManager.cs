/*
 * Drives an Animator's locomotion blend values and plays named animations. UpdateAnimatorValues
 * snaps raw movement input to fixed steps before passing it to the Animator. PlayTargetAnimation
 * sets the isInteracting flag and cross-fades to a named state.
 */
using UnityEngine;

public class AnimatorManager : MonoBehaviour
{
    public Animator animator;

    int horizontal;
    int vertical;

    void Awake()
    {
        animator = GetComponent<Animator>();
        // The parameter names are hashed once here, so SetFloat can use the integer IDs on every
        // frame instead of strings.
        horizontal = Animator.StringToHash("Horizontal");
        vertical = Animator.StringToHash("Vertical");
    }

    public void PlayTargetAnimation(string targetAnimation, bool isInteracting)
    {
        animator.SetBool("isInteracting", isInteracting);
        // Blends into the target state over 0.2 normalized time instead of switching instantly.
        animator.CrossFade(targetAnimation,0.2f);
    }

    public void UpdateAnimatorValues(float horizontalMovement, float verticalMovement, bool isSprinting)
    {
        float snappedHorizontal;
        float snappedVertical;

        // Input is snapped to -1, -0.5, 0, 0.5 or 1. For example, 0.3 becomes 0.5, 0.7 becomes 1,
        // -0.2 becomes -0.5, and exactly 0 stays 0.
        if(horizontalMovement > 0 && horizontalMovement < 0.55f)
        {
            snappedHorizontal = 0.5f;
        }
        else if(horizontalMovement >= 0.55f)
        {
            snappedHorizontal = 1;
        }
        else if(horizontalMovement < 0 && horizontalMovement > -0.55f)
        {
            snappedHorizontal = -0.5f;
        }
        else if(horizontalMovement <= -0.55f)
        {
            snappedHorizontal = -1;
        }
        else
        {
            snappedHorizontal = 0;
        }

        if(verticalMovement > 0 && verticalMovement < 0.55f)
        {
            snappedVertical = 0.5f;
        }
        else if(verticalMovement >= 0.55f)
        {
            snappedVertical = 1;
        }
        else if(verticalMovement < 0 && verticalMovement > -0.55f)
        {
            snappedVertical = -0.5f;
        }
        else if(verticalMovement <= -0.55f)
        {
            snappedVertical = -1;
        }
        else
        {
            snappedVertical = 0;
        }

        // Sprinting forces vertical to 2, which is above the normal range, and passes the raw
        // horizontal value through without snapping.
        if (isSprinting)
        {
            snappedVertical = 2;
            snappedHorizontal = horizontalMovement;
        }
        // The 0.1 damp time smooths each change over several frames instead of jumping straight to
        // the snapped value.
        animator.SetFloat(horizontal, snappedHorizontal, 0.1f, Time.deltaTime);
        animator.SetFloat(vertical, snappedVertical, 0.1f, Time.deltaTime);
    }
}
