// Stand-in for the Unity engine (UnityEngine and its .UI, .Events, .SceneManagement): the members
// this project calls. Engine.Frame is the host's call for one frame; Input.SetAxis, PressButton
// and ReleaseButton are the device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public float this[int index]
        {
            get => index == 0 ? x : index == 1 ? y : z;
            set
            {
                if (index == 0) x = value;
                else if (index == 1) y = value;
                else z = value;
            }
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float sqrMagnitude => x * x + y * y + z * z;
        public Vector3 normalized => sqrMagnitude > 1e-10f ? this / (float)Math.Sqrt(sqrMagnitude) : zero;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0f, 1f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text) => this.text = text;
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
        /// <summary>
        /// Uses a fixed 1e-6 tolerance; Unity scales the tolerance with the larger of the two
        /// magnitudes.
        /// </summary>
        public static bool Approximately(float a, float b) => Math.Abs(b - a) < 1e-6f;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime, time, unscaledTime;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int width = 1920;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        /// <summary>
        /// Gives the set value at once and 0 for an unknown name; Unity smooths axes and throws for
        /// an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressButton(string buttonName) => down.Add(buttonName);
        public static void ReleaseButton(string buttonName) => up.Add(buttonName);

        public static void ResetInputAxes()
        {
            axes.Clear();
            EndFrame();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public struct LayerMask
    {
        // Unity's built-in layers; the host adds the project's own, as its project settings hold them.
        public static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };

        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }

    /// <summary>
    /// There is no == override here, so a destroyed object does not compare equal to null as it
    /// does in Unity.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }

            // Awake runs at once here even on an inactive object, and OnEnable never runs; Unity
            // waits until the object is active and follows Awake with OnEnable.
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.activeSelf ? gameObject.components.OfType<T>().Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray() : new T[0];
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Turning this off stops nothing here: Engine still calls Start, FixedUpdate and Update,
        /// which Unity skips for a disabled behaviour.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        // Unity finds its messages by name, private or public.
        internal void Call(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// Angles are wrapped into [0, 360) and read back as set, so -30 reads 330; Unity keeps a
        /// quaternion and may return a different equivalent triple.
        /// </summary>
        public Vector3 localEulerAngles { get => euler; set => euler = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f)); }
        public Vector3 position { get => parent == null ? localPosition : parent.position + parent.Direction(localPosition); set => localPosition = parent == null ? value : parent.InverseDirection(value - parent.position); }
        public Vector3 forward => Direction(Vector3.forward);
        public Vector3 up => Direction(Vector3.up);
        public int childCount => children.Count;
        public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);

        // Adds the angles: right for turns about one axis, the only kind this project makes.
        public void Rotate(Vector3 eulers) => localEulerAngles = euler + eulers;

        /// <summary>
        /// Local position is kept here, so the child moves with its new parent; Unity's SetParent
        /// keeps the world position unless told otherwise.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Insert(Math.Min(index, parent.children.Count), this);
            }
        }

        // Unity applies Euler angles in the order Z, X, Y.
        internal Vector3 Direction(Vector3 v)
        {
            v = Turn(Turn(Turn(v, euler.z, 0, 1), euler.x, 1, 2), euler.y, 2, 0);
            return parent == null ? v : parent.Direction(v);
        }

        Vector3 InverseDirection(Vector3 v)
        {
            v = parent == null ? v : parent.InverseDirection(v);
            return Turn(Turn(Turn(v, -euler.y, 2, 0), -euler.x, 1, 2), -euler.z, 0, 1);
        }

        static Vector3 Turn(Vector3 v, float degrees, int i, int j)
        {
            float cos = (float)Math.Cos(degrees * Mathf.Deg2Rad), sin = (float)Math.Sin(degrees * Mathf.Deg2Rad), vi = v[i];
            v[i] = vi * cos - v[j] * sin;
            v[j] = vi * sin + v[j] * cos;
            return v;
        }
    }

    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        Vector3 push, spin;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public void AddForce(Vector3 force, ForceMode mode) => push += force;

        // Turns with a unit inertia about each axis.
        public void AddRelativeTorque(Vector3 torque) => spin += transform.Direction(torque) * Time.deltaTime;

        /// <summary>
        /// No gravity or collision acts here; a Unity Rigidbody falls under gravity by default and
        /// is stopped by colliders.
        /// </summary>
        internal void Step(float deltaTime)
        {
            velocity = (velocity + push) * (1f / (1f + deltaTime * drag));
            angularVelocity = (angularVelocity + spin) * (1f / (1f + deltaTime * angularDrag));
            push = spin = Vector3.zero;
            transform.position += velocity * deltaTime;
            transform.localEulerAngles += angularVelocity * (Mathf.Rad2Deg * deltaTime);
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // Each collider is the box position +- localScale / 2; a box holding the origin is not hit.
        // A zero direction component divides to infinities, which keep or drop the box as it should.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            // Boxes are axis-aligned here, ignoring rotation and BoxCollider size, and layers are
            // not checked; Unity turns boxes with their transform and by default skips the Ignore
            // Raycast layer.
            hitInfo = default;
            direction = direction.normalized;
            foreach (Collider collider in Engine.Live<Collider>())
            {
                Vector3 min = collider.transform.position - collider.transform.localScale / 2f, max = min + collider.transform.localScale;
                float near = 0f, far = maxDistance;
                bool inside = true;
                for (int k = 0; k < 3; k++)
                {
                    inside &= origin[k] > min[k] && origin[k] < max[k];
                    float a = (min[k] - origin[k]) / direction[k], b = (max[k] - origin[k]) / direction[k];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }

                if (!inside && near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = collider, distance = near };
                }
            }

            return hitInfo.collider != null;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        // The one-shots the speaker has played.
        public int oneShotsPlayed { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop whatever the clip; Unity clears it when a non-looping
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShotsPlayed++;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        float until;
        bool realtime;
        int frame;

        /// <summary>
        /// Only destruction stops a routine here; Unity also stops a behaviour's coroutines when
        /// its object is deactivated.
        /// </summary>
        internal bool Due => !owner.gameObject.destroyed && Time.frameCount > frame && (realtime ? Time.unscaledTime : Time.time) + 1e-4f >= until;

        internal void Next()
        {
            if (!routine.MoveNext())
            {
                Engine.routines.Remove(this);
                return;
            }

            frame = Time.frameCount;
            realtime = routine.Current is WaitForSecondsRealtime;
            // Any other yielded value, a nested Coroutine included, waits one frame here; Unity
            // waits for a yielded coroutine to finish.
            until = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : routine.Current is WaitForSecondsRealtime real ? Time.unscaledTime + real.seconds : 0f;
        }
    }

    // The host's side: what Unity's player loop does, one frame a call.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        internal static List<T> Live<T>() => objects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.components.OfType<T>()).ToList();

        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            Time.time += Time.deltaTime;
            Each("Start", behaviour => !behaviour.started && (behaviour.started = true));
            // FixedUpdate and physics run once a frame on that frame's deltaTime and are skipped
            // at 0; Unity runs them on a fixed timestep, zero or more times a frame.
            if (Time.deltaTime > 0f)
            {
                Each("FixedUpdate", behaviour => behaviour.started);
                Live<Rigidbody>().ForEach(body => body.Step(Time.deltaTime));
            }

            Each("Update", behaviour => behaviour.started);
            foreach (Coroutine routine in routines.ToArray())
            {
                if (routine.Due)
                {
                    routine.Next();
                }
            }

            foreach (var invoke in invokes.ToArray())
            {
                if (Time.time + 1e-4f >= invoke.time && invokes.Remove(invoke) && !invoke.owner.gameObject.destroyed)
                {
                    invoke.owner.Call(invoke.method);
                }
            }

            DG.Tweening.DOTween.Step(Time.deltaTime, seconds);
            Input.EndFrame();
        }

        static void Each(string message, Func<MonoBehaviour, bool> runs)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy && runs(behaviour))
                {
                    behaviour.Call(message);
                }
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            routines.Add(coroutine);
            coroutine.Next();
            return coroutine;
        }

        internal static void Clear()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.Call("OnDestroy"));
                gameObject.destroyed = true;
            }

            objects.Clear();
            routines.Clear();
            invokes.Clear();
            DG.Tweening.DOTween.tweens.Clear();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f);
        public float fillAmount { get; set; } = 1f;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Destroys the scene's objects and makes sceneName the active scene; the host builds it.
        public static void LoadScene(string sceneName)
        {
            // The old objects go at once, within the caller's frame; Unity finishes LoadScene in
            // the next frame.
            Engine.Clear();
            active = new Scene { name = sceneName };
        }
    }
}
