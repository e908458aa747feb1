using UnityEngine;

/// <summary>
/// Follows the player and turns with the mouse. PlayerManager calls it every LateUpdate, and
/// Playerlocomotion moves along its forward and right.
/// </summary>
public class CameraManager : MonoBehaviour
{
    InputManager inputManager;
    Transform targetTransform;

    public float cameraFollowSpeed = 10f;
    public float cameraLookSpeed = 1f;
    public float cameraPivotSpeed = 1f;

    public float lookAngle;
    public float pivotAngle;
    public float minimumPivotAngle = -35;
    public float maximumPivotAngle = 35;

    void Awake()
    {
        inputManager = FindObjectOfType<InputManager>();
        targetTransform = FindObjectOfType<PlayerManager>().transform;
    }

    public void HandleAllCameraMovement()
    {
        FollowTarget();
        RotateCamera();
    }

    void FollowTarget()
    {
        transform.position = Vector3.MoveTowards(transform.position, targetTransform.position, cameraFollowSpeed * Time.deltaTime);
    }

    void RotateCamera()
    {
        // Mouse x turns around the vertical axis; mouse y pitches, clamped so the view never flips.
        lookAngle = lookAngle + (inputManager.cameraInputX * cameraLookSpeed);
        pivotAngle = pivotAngle - (inputManager.cameraInputY * cameraPivotSpeed);
        pivotAngle = Mathf.Clamp(pivotAngle, minimumPivotAngle, maximumPivotAngle);
        transform.rotation = Quaternion.Euler(pivotAngle, lookAngle, 0);
    }
}
