// Stand-in for the Unity engine (namespace UnityEngine), so that the game's scripts build and run
// without Unity. It is not Unity: only the members that the scripts, the example host and the tests
// call, with a plain player loop, floor physics, animator and keyboard. PlayerLoop.Frame is the host's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject can be destroyed here, and it is removed at the end of the frame.
        /// Unity's Destroy also takes components and an optional delay.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            if (!PlayerLoop.destroyed.Contains(obj)) PlayerLoop.destroyed.Add(obj);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies fields shallowly, so a field that points at another
                // component of the original, or at a list, stays shared with the original. Unity's
                // Instantiate maps references inside the copied object to the copy.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.name = copy.name;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            PlayerLoop.Awaken();
            return copy;
        }

        public static T FindObjectOfType<T>() =>
            SceneManager.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf && !value) PlayerLoop.Disable(this);
            bool activated = value && !activeSelf;
            activeSelf = value;
            if (activated) PlayerLoop.Awaken();
        }

        /// <summary>
        /// Unity calls Awake and OnEnable as soon as a script is added to an active object. Here
        /// they wait for the next Awaken: a scene load, SetActive(true) or Instantiate.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            // A method that no script has is skipped silently, whereas Unity's default
            // RequireReceiver logs an error.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) PlayerLoop.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// Looks only at this object, unlike Unity, which also searches its children.
        /// </summary>
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            PlayerLoop.Step(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
    }

    public class Collider : Component { }

    public class Camera : Behaviour
    {
        public static Camera main => SceneManager.objects.Where(o => o.activeSelf && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    /// <summary>Gravity and forces change the velocity, the velocity moves the object, the floor at y = 0 holds it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        Vector3 force;

        public void AddForce(Vector3 force) { this.force += force; }

        internal void Step()
        {
            velocity += (new Vector3(0, -9.81f, 0) + force) * Time.deltaTime;
            force = Vector3.zero;
            Vector3 position = transform.position + velocity * Time.deltaTime;
            if (position.y < 0)
            {
                position.y = 0;
                velocity.y = 0;
            }
            transform.position = position;
        }
    }

    public struct RaycastHit { }

    public static class Physics
    {
        /// <summary>Casts against the floor at y = 0, the only ground there is, on layer 0.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return (layerMask & 1) != 0 && direction.y < 0 && origin.y - radius <= maxDistance;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public override string ToString() => value.ToString();
    }

    /// <summary>Keeps its parameters and one state; a state returns to "Empty" after one clip length of 1 s.</summary>
    public class Animator : Behaviour
    {
        public string state = "Empty";
        public float stateTime;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        public static int StringToHash(string name)
        {
            int hash = StringComparer.Ordinal.GetHashCode(name);
            names[hash] = name;
            return hash;
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && value is true;
        /// <summary>
        /// The trigger stays true until it is set again, since no transition here consumes it as
        /// Unity's do.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) && value is float f ? f : 0;

        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(names[id]);
            SetFloat(names[id], current + (value - current) * Mathf.Clamp01(deltaTime / dampTime));
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            string left = state;
            state = stateName;
            stateTime = 0;
            if (left == stateName) return;
            foreach (StateMachineBehaviour behaviour in Behaviours(left)) behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
            foreach (StateMachineBehaviour behaviour in Behaviours(stateName)) behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }

        /// <summary>Puts a behaviour on a state, as the animator controller asset does.</summary>
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            if (!behaviours.ContainsKey(stateName)) behaviours[stateName] = new List<StateMachineBehaviour>();
            behaviours[stateName].Add(behaviour);
        }

        List<StateMachineBehaviour> Behaviours(string stateName) =>
            behaviours.TryGetValue(stateName, out List<StateMachineBehaviour> list) ? list : new List<StateMachineBehaviour>();

        internal void Tick()
        {
            stateTime += Time.deltaTime;
            if (state != "Empty" && stateTime >= 1) CrossFade("Empty", 0);
        }
    }

    public class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// The clip is only recorded; nothing is heard, unlike Unity, which plays it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);

        public void Normalize()
        {
            float length = magnitude;
            this = length > 1e-5f ? this / length : zero;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Degrees, turned about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * (float)Math.PI / 360;
            float sin = (float)Math.Sin(half);
            return new Quaternion(ax * sin, ay * sin, az * sin, (float)Math.Cos(half));
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            float toDegrees = 180 / (float)Math.PI;
            float yaw = (float)Math.Atan2(forward.x, forward.z) * toDegrees;
            float pitch = (float)Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * toDegrees;
            return Euler(pitch, yaw, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                dot = -dot;
            }
            float wa = 1 - t, wb = t;
            if (dot < 0.9995f)
            {
                float angle = (float)Math.Acos(dot);
                wa = (float)(Math.Sin(wa * angle) / Math.Sin(angle));
                wb = (float)(Math.Sin(wb * angle) / Math.Sin(angle));
            }
            Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(axis, v) * 2;
            return v + t * q.w + Cross(axis, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float Abs(float value) => Math.Abs(value);
        public static float Sqrt(float value) => (float)Math.Sqrt(value);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        /// <summary>
        /// Every frame lasts 0.02 s times the time scale, whereas Unity's deltaTime is the measured
        /// frame time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { W, A, S, D, E, Space, LeftShift, Escape, Mouse0 }

    /// <summary>A keyboard and mouse that the host presses; a key is "down" in the frame after its press only.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector2 mouseDelta;

        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        internal static void EndFrame() { down.Clear(); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Values live only in memory for this process, unlike Unity's PlayerPrefs, which are saved
        /// to disk.
        /// </summary>
        public static int GetInt(string key) => values.TryGetValue(key, out object value) ? (int)value : 0;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key) => values.TryGetValue(key, out object value) ? (float)value : 0;
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() { values.Clear(); }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() => level;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool quitRequested;
        /// <summary>
        /// Only sets the flag that Program.Main checks after each command; Unity ends the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute { }

    public class SerializeFieldAttribute : Attribute { }

    /// <summary>
    /// One frame of 0.02 s: input actions, Start, FixedUpdate, physics and contacts (skipped at time
    /// scale 0), Update, coroutines, animators, LateUpdate, then destroys and a scene load. Awake and
    /// OnEnable come when an object enters the scene or is activated.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs one frame; contacts, if any, are delivered after the physics step, as Unity's are.</summary>
        public static void Frame(Action contacts = null)
        {
            Time.time += Time.deltaTime;
            InputAction.Poll();
            // Start is called even for a script whose enabled is false, unlike Unity, which waits
            // until the script is enabled.
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame, where Unity runs it zero or more times
                // to keep a fixed timestep.
                Send("FixedUpdate");
                foreach (GameObject o in Live())
                {
                    o.GetComponent<Rigidbody>()?.Step();
                    o.GetComponent<NavMeshAgent>()?.Step();
                }
                contacts?.Invoke();
            }
            Send("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine) && Time.time >= coroutine.resumeAt) Step(coroutine);
            foreach (GameObject o in Live()) o.GetComponent<Animator>()?.Tick();
            Send("LateUpdate");
            foreach (GameObject o in destroyed.ToList())
            {
                // No OnDestroy is called, unlike Unity.
                if (o.activeSelf) Disable(o);
                SceneManager.objects.Remove(o);
            }
            destroyed.Clear();
            Input.EndFrame();
            SceneManager.LoadPending();
        }

        /// <summary>Awake once and OnEnable on each activation, for every script on an active object.</summary>
        public static void Awaken()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake", null);
                }
                // OnEnable is called even when the script's enabled is false, unlike Unity.
                if (!script.onEnabled)
                {
                    script.onEnabled = true;
                    Call(script, "OnEnable", null);
                }
            }
        }

        internal static void Disable(GameObject o)
        {
            coroutines.RemoveAll(c => c.owner.gameObject == o);
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => s.onEnabled))
            {
                script.onEnabled = false;
                Call(script, "OnDisable", null);
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            if (!coroutine.routine.MoveNext()) return;
            coroutine.resumeAt = Time.time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
            coroutines.Add(coroutine);
        }

        /// <summary>Calls a script's method by name, as Unity calls its messages, if it has one.</summary>
        public static void Call(MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        static List<GameObject> Live() => SceneManager.objects.Where(o => o.activeSelf).ToList();

        static List<MonoBehaviour> Scripts() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Send(string methodName)
        {
            foreach (MonoBehaviour script in Scripts())
                if (script.started && script.enabled && script.gameObject.activeSelf) Call(script, methodName, null);
        }
    }
}
