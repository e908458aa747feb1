using UnityEngine;

/// <summary>
/// Collects input from the generated PlayerControls actions. PlayerManager polls it every frame.
/// </summary>
public class InputManager : MonoBehaviour
{
    PlayerControls playerContorls;
    Playerlocomotion Playerlocomotion;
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
        Playerlocomotion = GetComponent<Playerlocomotion>();
    }

    private void OnEnable() {
        // Bindings are created once. Later OnEnable calls only re-enable them, so handlers are
        // never added twice.
        if(playerContorls == null)
        {
            playerContorls = new PlayerControls();
            playerContorls.PlayerMovement.Movement.performed += i => movementInput = i.ReadValue<Vector2>();
            playerContorls.PlayerMovement.Camera.performed += i => cameraInput = i.ReadValue<Vector2>();

            // Performed and canceled together keep b_input true only while B is held.
            playerContorls.PlayerActions.B.performed += i => b_input = true;
             playerContorls.PlayerActions.B.canceled += i => b_input = false;

              // Only ever set true here. It stays set until HandleJumpingInput consumes it.
              playerContorls.PlayerActions.Jumping.performed += i => JumpingInput = true;

        }
        playerContorls.Enable();
    }
    private void OnDisable(){
        playerContorls.Disable();
    }

    public void HandleAllinputs(){
        HandleMOvementInput();
        HandleSprintingInput();
        HandleJumpingInput();

    }

    private void HandleMOvementInput(){
        verticalnput =movementInput.y;
        horizontalInput = movementInput.x;
        
        cameraInputY = cameraInput.y;
        cameraInputX = cameraInput.x;
        
        // Sums both axes and caps at 1. For example, a diagonal of (0.7, 0.7) gives 1.4, which is
        // clamped to 1, and (0.3, 0) gives 0.3.
        moveAmount = Mathf.Clamp01(Mathf.Abs(horizontalInput) + Mathf.Abs(verticalnput));

         animatorManager.UpdateAnimatorValues(0, moveAmount,Playerlocomotion.isSprinting);

    }

    private void HandleSprintingInput(){
        // Sprinting needs B held and more than half stick deflection.
        if(b_input && moveAmount > 0.5f){
            Playerlocomotion.isSprinting = true;
        }else{
            Playerlocomotion.isSprinting = false;
        }
    }

    private void HandleJumpingInput(){
        if(JumpingInput){
            // Cleared before jumping so one press gives one jump.
            JumpingInput = false;

            Playerlocomotion.HandleJumping();
        }
    }
}
