/*
 * Gathers player input from the PlayerControls actions into public fields that Playerlocomotion
 * and the animator use. The action callbacks only store values. HandleAllInputs, called each frame
 * by PlayerManager, copies them into axis fields, computes moveAmount, sets the sprint flag and
 * consumes a pending jump.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    PlayerControls playerControls;
    Playerlocomotion playerlocomotion;
    AnimatorManager animatorManager;
    public Vector2 movementInput;
    public Vector2 cameraInput;
    public float cameraInputX;
    public float cameraInputY;
    public float moveAmount;
    public float verticalnput;
    public float horizontalInput;

    public bool b_input;
    
    public bool JumpingInput;
    void Awake()
    {
        animatorManager = GetComponent<AnimatorManager>();
        playerlocomotion = GetComponent<Playerlocomotion>();
    }

    private void OnEnable() {
        // Actions are created and subscribed only once. Later enables just switch them back on, so
        // callbacks are never added twice.
        if(playerControls == null)
        {
            playerControls = new PlayerControls();
            playerControls.PlayerMovement.Movement.performed += i => movementInput = i.ReadValue<Vector2>();
            playerControls.PlayerMovement.Camera.performed += i => cameraInput = i.ReadValue<Vector2>();

            playerControls.PlayerActions.B.performed += i => b_input = true;
             playerControls.PlayerActions.B.canceled += i => b_input = false;

              playerControls.PlayerActions.Jumping.performed += i => JumpingInput = true;

        }
        playerControls.Enable();
    }
    private void OnDisable(){
        playerControls.Disable();
    }

    public void HandleAllInputs(){
        HandleMovementInput();
        HandleSprintingInput();
        HandleJumpingInput();

    }

    private void HandleMovementInput(){
        verticalnput =movementInput.y;
        horizontalInput = movementInput.x;
        
        cameraInputY = cameraInput.y;
        cameraInputX = cameraInput.x;
        
        // The sum of both absolute axes, capped at 1. For example, x 0.3 and y 0.4 give 0.7, and
        // full diagonal input (1 + 1) gives 1.
        moveAmount = Mathf.Clamp01(Mathf.Abs(horizontalInput) + Mathf.Abs(verticalnput));

         animatorManager.UpdateAnimatorValues(0, moveAmount,playerlocomotion.isSprinting);

    }

    private void HandleSprintingInput(){
        // Sprinting needs B held and more than half movement input. Releasing B, which sets
        // b_input false, ends it on the next frame.
        if(b_input && moveAmount > 0.5f){
            playerlocomotion.isSprinting = true;
        }else{
            playerlocomotion.isSprinting = false;
        }
    }

    private void HandleJumpingInput(){
        if(JumpingInput){
            // Cleared before the jump runs, so one press gives one jump. No canceled handler
            // resets this flag.
            JumpingInput = false;

            playerlocomotion.HandleJumping();
        }
    }
}
