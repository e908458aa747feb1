// Stand-in for Unity's Input System (namespace UnityEngine.InputSystem), so that the game's scripts
// run without Unity: each frame an enabled action reads the stand-in keyboard and mouse of Input and
// passes on each change, as performed, or as canceled when a button is released.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        static readonly List<InputAction> enabledActions = new List<InputAction>();
        readonly Func<object> read;
        readonly bool button;
        object last;

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        InputAction(Func<object> read, bool button)
        {
            this.read = read;
            this.button = button;
            last = read();
        }

        public static InputAction Button(KeyCode key) => new InputAction(() => Input.GetKey(key) ? 1f : 0f, true);

        /// <summary>Four keys as one normalized 2D vector, up giving (0, 1).</summary>
        public static InputAction Vector2Composite(KeyCode up, KeyCode down, KeyCode left, KeyCode right) => new InputAction(() =>
        {
            Vector3 value = new Vector3(Key(right) - Key(left), Key(up) - Key(down), 0);
            value.Normalize();
            return new Vector2(value.x, value.y);
        }, false);

        public static InputAction MouseDelta() => new InputAction(() => Input.mouseDelta, false);

        static float Key(KeyCode key) => Input.GetKey(key) ? 1 : 0;

        public void Enable() { if (!enabledActions.Contains(this)) enabledActions.Add(this); }
        public void Disable() { enabledActions.Remove(this); }

        internal static void Poll()
        {
            foreach (InputAction action in enabledActions.ToList())
            {
                object value = action.read();
                if (Equals(value, action.last)) continue;
                action.last = value;
                if (action.button && (float)value == 0) action.canceled?.Invoke(new CallbackContext(value));
                else action.performed?.Invoke(new CallbackContext(value));
            }
        }

        public struct CallbackContext
        {
            readonly object value;
            public CallbackContext(object value) { this.value = value; }
            public T ReadValue<T>() where T : struct => (T)value;
        }
    }
}
