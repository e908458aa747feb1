/*
 * Builds four input actions when constructed and switches them on or off together: a WASD vector,
 * the mouse delta, and Left Shift and Space buttons. Only enabled actions are polled each frame,
 * and they raise performed or canceled when their value changes.
 */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The actions of the project's input actions asset: WASD movement, mouse camera, Left Shift sprint
/// (B) and Space jump.
/// </summary>
public class PlayerControls
{
    public PlayerMovementActions PlayerMovement = new PlayerMovementActions();
    public PlayerActionsActions PlayerActions = new PlayerActionsActions();

    public class PlayerMovementActions
    {
        /// <summary>
        /// The keys go in up, down, left, right order. W gives (0, 1), and W with D gives about
        /// (0.71, 0.71) after normalizing.
        /// </summary>
        public InputAction Movement = InputAction.Vector2Composite(KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D);
        public InputAction Camera = InputAction.MouseDelta();
    }

    public class PlayerActionsActions
    {
        public InputAction B = InputAction.Button(KeyCode.LeftShift);
        public InputAction Jumping = InputAction.Button(KeyCode.Space);
    }

    public void Enable()
    {
        PlayerMovement.Movement.Enable();
        PlayerMovement.Camera.Enable();
        PlayerActions.B.Enable();
        PlayerActions.Jumping.Enable();
    }

    public void Disable()
    {
        PlayerMovement.Movement.Disable();
        PlayerMovement.Camera.Disable();
        PlayerActions.B.Disable();
        PlayerActions.Jumping.Disable();
    }
}
