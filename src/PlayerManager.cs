/*
 * Runs the player in Unity's update order: input in Update, physics movement in FixedUpdate, then
 * camera and animator flags in LateUpdate.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
  Animator animator;
  InputManager inputManager;
  CameraManager cameraManager;
   Playerlocomotion playerlocomotion;
   
   public bool isInteracting;
    
    void Awake()
    {
        animator = GetComponent<Animator>();
        inputManager = GetComponent<InputManager>();
        cameraManager = FindObjectOfType<CameraManager>();
        playerlocomotion = GetComponent<Playerlocomotion>();
    }

    // Update is called once per frame
    void Update()
    {
        inputManager.HandleAllInputs();
    }

    private void FixedUpdate() {
        playerlocomotion.HandleAllMovement();
    }

    private void LateUpdate() {
        cameraManager.HandleAllCameraMovement();
        // isInteracting and isJumping are read back from the animator, where state behaviours set
        // them, while isGrounded is pushed into it.
        isInteracting = animator.GetBool("isInteracting");
        playerlocomotion.isJumping = animator.GetBool("isJumping");
        animator.SetBool("isGrounded",playerlocomotion.isGrounded);
    }
}
