/*
 * Moves the player's rigidbody relative to the main camera, applies falling and landing, and
 * launches jumps. PlayerManager calls HandleAllMovement each physics step. It first updates the
 * grounded state with a downward sphere cast, then skips movement and rotation while an
 * interaction animation plays or a jump is active. InputManager supplies the axes and sprint flag
 * and calls HandleJumping. PlayerManager writes isJumping from the animator.
 */
using System;
using UnityEngine;

public class Playerlocomotion : MonoBehaviour
{
   PlayerManager playerManager;
    AnimatorManager animatorManager;
    InputManager inputManager;

    Vector3 moveDirection;
    Transform cameraObject;
    Rigidbody playerRigidbody;

    public float rayCastHeightOffSet = 0.5f;

    [Header("Movement Speeds")]
    public float Runningspeed = 5;
    public float rotationSpeed = 15f;
        public float walkingSpeed = 1.5f;

    public float sprintingSpeed = 7;

    [Header("falling")]
    public float inAirTimer;
    public float leapingVelocity;
    public float fallingVelocity;
    public LayerMask groundLayer;
    

    [Header("Jumping Speed")]
    public float gravitiyIntensity = -15;
    public float jumpingHeight = 3;

    [Header("Movement Regions")]
    public bool isSprinting;


    public bool isGrounded;
    public bool isJumping;

    
    

    void Awake()
    {
        playerManager = GetComponent<PlayerManager>();
        animatorManager = GetComponent<AnimatorManager>();
        inputManager = GetComponent<InputManager>();
        playerRigidbody = GetComponent<Rigidbody>();

        // Needs a camera tagged MainCamera at Awake. All move and turn directions come from its
        // axes.
        cameraObject = Camera.main.transform;
    }


    public void HandleAllMovement(){
        // The ground check runs before the early returns, so landing is still detected during
        // jumps and interactions.
        HandleFallingLanding();

        if(playerManager.isInteracting)
        {
            return;
        }
        if(isJumping){
            return;
        }
        HandleMovement();
        HandleRotation();

      
    }

     void HandleMovement()
    {

        if(isJumping){
            return;
        }
       
        moveDirection = cameraObject.forward * inputManager.verticalnput;
        moveDirection += cameraObject.right * inputManager.horizontalInput;
        // The vertical part is dropped so a tilted camera doesn't steer up or down. Normalizing
        // gives W+D a length of 1, not about 1.41.
        moveDirection.y = 0;
        moveDirection.Normalize();

       if(isSprinting)
       {
           moveDirection = moveDirection * sprintingSpeed;

       }else{

        // Without sprint, input of 0.5 or more uses Runningspeed and less uses walkingSpeed. For
        // example, a stick at 0.3 moves at 1.5.
        if(inputManager.moveAmount >= 0.5f)
        {
            moveDirection = moveDirection * Runningspeed;
        }else{
            moveDirection = moveDirection * walkingSpeed;
        }
           
       }


      
        playerRigidbody.velocity = moveDirection;
    }



     void HandleRotation(){

         if(isJumping){
            return;
        }
        Vector3 targetDirection = cameraObject.forward * inputManager.verticalnput;
        targetDirection += cameraObject.right * inputManager.horizontalInput;
        targetDirection.Normalize();
        targetDirection.y = 0;

        // With no input the direction is zero, so the current facing is kept and LookRotation
        // always gets a real direction.
        if(targetDirection == Vector3.zero)
        {
            targetDirection = transform.forward;
        }

        Quaternion targetRotation = Quaternion.LookRotation(targetDirection);
        // Turns a fraction of the remaining angle each step. With rotationSpeed 15 and a 0.02 s
        // step, that fraction is 30%.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);

    }

    private void HandleFallingLanding(){
        
     

        RaycastHit hit;
        Vector3 rayCastOrigin = transform.position;
        // The cast starts rayCastHeightOffSet above the transform and travels down the same
        // distance. It tests from that height to the feet, widened by the 0.2 radius.
        rayCastOrigin.y = rayCastOrigin.y + rayCastHeightOffSet;

        // Uses the grounded value from the previous step. Downward force grows with time in the
        // air: after 1 s it equals fallingVelocity, after 2 s it is twice that.
        if(!isGrounded && !isJumping){
        if (!playerManager.isInteracting) {

        animatorManager.PlayTargetAnimation("falling", true);
        }
        inAirTimer = inAirTimer + Time.deltaTime;
        playerRigidbody.AddForce(transform.forward * leapingVelocity);
        playerRigidbody.AddForce(-Vector3.up * fallingVelocity * inAirTimer);
    }

       

        // The landing animation plays only on the change from airborne to grounded. inAirTimer
        // resets, so the next fall starts with little force.
        if(Physics.SphereCast(rayCastOrigin, 0.2f, -Vector3.up, out hit, rayCastHeightOffSet, groundLayer))
        {
            if(!isGrounded && !playerManager.isInteracting){
                animatorManager.PlayTargetAnimation("landing", true);
            }
            inAirTimer = 0;
            isGrounded = true;
        }else{
            isGrounded = false;
        }

    }

    public void HandleJumping(){
            animatorManager.animator.SetBool("isJumping", true);
            animatorManager.PlayTargetAnimation("jump", false);


            // Takeoff speed from v = √(−2gh). With −15 and 3, that is √90 ≈ 9.49 upward.
            // gravitiyIntensity must be negative to give a real root.
            float jumpingVelocity = Mathf.Sqrt(-2 * gravitiyIntensity * jumpingHeight);
    		// Keeps the horizontal velocity from the last HandleMovement, so jumps carry momentum.
    		Vector3 playerVelocity = moveDirection;
    		playerVelocity.y = jumpingVelocity;
     	playerRigidbody.velocity = playerVelocity;

            

        
    }



}
