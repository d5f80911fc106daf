// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the scripts, the other stand-ins and the example call. All objects live in one static
// scene; Engine.Step runs one frame. Nothing is drawn: the example prints what the objects show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        static List<Timer> timers = new List<Timer>();

        class Timer
        {
            public float at, repeat;
            public Object owner;
            public Action act;
        }

        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => b != null && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b != null && b.gameObject.activeInHierarchy))
            {
                Call(b, "Update");
            }
            foreach (var t in timers.Where(t => t.at <= Time.time + 1e-4f).ToList())
            {
                if (t.repeat > 0 && t.owner != null)
                {
                    t.at += t.repeat;
                }
                else
                {
                    timers.Remove(t);
                }
                if (t.owner != null)
                {
                    t.act();
                }
            }
            DG.Tweening.DOTween.Tick(dt);
            Input.down.Clear();
        }

        internal static void After(float time, float repeat, Object owner, Action act)
        {
            timers.Add(new Timer { at = Time.time + time, repeat = repeat, owner = owner, act = act });
        }

        // Awake once, then OnEnable, for every behaviour of the object and its children that is now active.
        internal static void Enable(GameObject go)
        {
            foreach (var c in go.components.ToList())
            {
                Wake(c);
            }
            foreach (var child in objects.Where(o => ReferenceEquals(o.transform.parent, go.transform) && o.activeSelf).ToList())
            {
                Enable(child);
            }
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                Call(b, "OnEnable");
            }
        }

        public static MethodInfo Method(object target, string name, int count)
        {
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
        }

        public static void Call(object target, string name, params object[] args)
        {
            try
            {
                Method(target, name, args.Length)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destroys at once: the object counts as null and leaves Engine.objects before the next
        /// line runs, whereas Unity destroys it later in the same frame.
        /// </summary>
        public static void Destroy(Object obj) => obj.Kill();
        public static void Destroy(Object obj, float time) => Engine.After(time, 0, obj, obj.Kill);
        /// <summary>
        /// Makes an empty GameObject with only a Transform; Unity copies the original with all its
        /// components and children.
        /// </summary>
        public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");
        internal virtual void Kill() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity; activating still runs Awake once and
        /// OnEnable through Engine.Enable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Engine.Enable(this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            if (activeInHierarchy)
            {
                Engine.Wake(c);
            }
            return c;
        }

        /// <summary>
        /// A method that no component has is silently ignored here, whereas Unity by default logs
        /// an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (var c in components.ToList())
            {
                Engine.Call(c, method, value == null ? new object[0] : new[] { value });
            }
        }

        /// <summary>
        /// Matches the whole name only; Unity's GameObject.Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal override void Kill()
        {
            Engine.objects.Where(o => ReferenceEquals(o.transform.parent, transform)).ToList().ForEach(o => o.Kill());
            destroyed = true;
            Engine.objects.Remove(this);
            components.ForEach(c => c.destroyed = true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void Kill()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void InvokeRepeating(string method, float time, float repeatRate) => Engine.After(time, repeatRate, this, () => Engine.Call(this, method));
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }

        /// <summary>
        /// Ignores worldPositionStays, and position is a plain field, so a child does not move with
        /// its parent as it would in Unity.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays) => parent = newParent;
        public Vector3 forward { get => rotation * new Vector3(0, 0, 1); set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Vector3 eulerAngles => rotation.eulerAngles;
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    // Unity's conventions in degrees (Euler order z, x, y); the quaternion work is System.Numerics'.
    public struct Quaternion
    {
        N.Quaternion q;
        const float Deg = MathF.PI / 180;
        Quaternion(N.Quaternion q) => this.q = q;

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        public static Quaternion Euler(Vector3 e) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * Deg, e.x * Deg, e.z * Deg));
        public static Quaternion LookRotation(Vector3 f) => f.magnitude == 0 ? identity : Euler(new Vector3(-MathF.Asin(f.y / f.magnitude) / Deg, MathF.Atan2(f.x, f.z) / Deg, 0));
        public static Quaternion Inverse(Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));

        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            var t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
            return new Vector3(t.X, t.Y, t.Z);
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = 2 * MathF.Acos(MathF.Min(1, MathF.Abs(N.Quaternion.Dot(from.q, to.q)))) / Deg;
            return angle < 1e-3f ? to : new Quaternion(N.Quaternion.Slerp(from.q, to.q, MathF.Min(1, maxDegreesDelta / angle)));
        }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * new Vector3(0, 0, 1), u = this * new Vector3(0, 1, 0), r = this * new Vector3(1, 0, 0);
                return new Vector3(Degrees(-MathF.Asin(Math.Clamp(f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
            }
        }
        static float Degrees(float radians) => (radians / Deg + 360) % 360;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
        public static Color Lerp(Color x, Color y, float t) => new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animator : Component
    {
        public string state;
        public float normalizedTime;
        public float speed = 1;
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            this.normalizedTime = normalizedTime;
        }
        /// <summary>
        /// Switches state at once, ignoring the transition duration over which Unity blends.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName, -1, 0);
    }

    public class Collider : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // The only thing to hit is a flat ground at y = 0.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit { point = origin + direction * (origin.y / -direction.y) };
            return origin.y >= 0 && direction.y < 0;
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public enum KeyCode
    {
        C,
        V
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static void Press(KeyCode key) => down.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    /// <summary>
    /// Kept in memory only, so values are lost when the process ends; Unity saves them between
    /// runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out var v) ? (T)v : defaultValue;
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Resources
    {
        // The art is missing: every asset is a blank placeholder.
        public static Object Load(string path) => new Object { name = path.Substring(path.LastIndexOf('/') + 1) };
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for; the example builds it.
        public static string pending;

        /// <summary>
        /// Destroys every object at once and only records the name. Unity keeps the current scene
        /// until the next frame and builds the new one itself, while here the example's Settle
        /// builds it.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.objects.ToList().ForEach(o => o.Kill());
            pending = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public float fillAmount;
    }

    public class Toggle : Component
    {
        public bool isOn = true;
    }

    public class Slider : Component
    {
        public float value;
    }
}
