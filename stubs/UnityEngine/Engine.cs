// A stand-in for the Unity engine, not the engine: only the parts that src/ and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        // As in the engine, a destroyed object reads as null.
        public static bool operator ==(Object a, Object b) => !Alive(a) && !Alive(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies every component except the Transform with MemberwiseClone, so a field that points
        /// at a component of the original still points there, and child objects are not copied.
        /// Unity's Instantiate copies children and remaps such references to the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)");
            (clone.transform.position, clone.transform.rotation) = (position, rotation);
            foreach (var c in original.components.Skip(1))
                clone.Add(c.CloneFor(clone));
            return clone;
        }

        /// <summary>
        /// Marks the object destroyed at once, so it equals null right after the call; Unity delays
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                go.components.ForEach(c => c.destroyed = true);
            obj.destroyed = true;
        }

        /// <summary>
        /// Includes components on inactive objects; Unity's FindObjectsOfType leaves inactive
        /// objects out by default.
        /// </summary>
        public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(Alive).SelectMany(g => g.components).OfType<T>().ToArray();
        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        readonly bool prefab;

        // A prefab stays out of the running scene; Instantiate copies it.
        public GameObject(string name, bool prefab = false)
        {
            (this.name, this.prefab) = (name, prefab);
            Add(new Transform());
            if (!prefab)
                scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (!prefab)
                Host.Send(c, "Awake");
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector2 position;
        public Quaternion rotation = Quaternion.identity;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    // Not the engine's API: the host registers the scenes' set-up routines in build order and runs frames.
    public static class Host
    {
        public static readonly List<Action> scenes = new List<Action>();
        public static bool running = true;

        // Physics, then Update of each active behaviour (Start before its first), then destroyed objects leave.
        public static void Frame(bool click = false)
        {
            Input.pressed = click;
            Physics2D.Step();
            StartNew();
            foreach (var b in Active<MonoBehaviour>())
                if (b != null)
                    Send(b, "Update");
            GameObject.scene.RemoveAll(g => g.destroyed);
            Input.pressed = false;
        }

        internal static void StartNew()
        {
            foreach (var b in Active<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        internal static T[] Active<T>() where T : Component => Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeSelf).ToArray();

        // By name to the behaviour's own methods, private ones too; the argument where the method takes one.
        internal static void Send(Component target, string message, object argument = null)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        // A force over one fixed step.
        public void AddForce(Vector2 force) => velocity += force / mass * Time.deltaTime;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1), offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            var d = transform.position + offset - other.transform.position - other.offset;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y;
        }
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// Moves bodies and reports new overlaps but never pushes solid boxes apart or stops them,
        /// unlike Unity's solver. OnCollisionEnter2D also receives the other collider here, where
        /// Unity passes a Collision2D.
        /// </summary>
        internal static void Step()
        {
            foreach (var body in Host.Active<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var colliders = Host.Active<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                foreach (var b in colliders.Skip(i + 1))
                {
                    var a = colliders[i];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Once per contact, to both objects.
                    if (!contacts.Contains((a, b)))
                        foreach (var (self, other) in new[] { (a, b), (b, a) })
                            foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                                Host.Send(m, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", other);
                }
            contacts = now;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float k) => new Vector2(a.x * k, a.y * k);
        public static Vector2 operator /(Vector2 a, float k) => new Vector2(a.x / k, a.y / k);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // About z, then x, then y, as the engine turns.
        public static Quaternion Euler(float x, float y, float z)
        {
            float h = MathF.PI / 360, cx = MathF.Cos(x * h), sx = MathF.Sin(x * h), cy = MathF.Cos(y * h), sy = MathF.Sin(y * h), cz = MathF.Cos(z * h), sz = MathF.Sin(z * h);
            return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz, cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
        }

        // A straight step towards b, the shorter way, normalized; t is clamped to 0..1.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1) * (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1);
            float s = 1 - Math.Abs(t), x = a.x * s + b.x * t, y = a.y * s + b.y * t, z = a.z * s + b.z * t, w = a.w * s + b.w * t;
            float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
            return new Quaternion(x / n, y / n, z / n, w / n);
        }
    }

    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) => (this.r, this.g, this.b) = (r, g, b);
        public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##})";
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    // No sound device: plays are counted.
    public class AudioSource : Component
    {
        public int playCount;
        public void Play() => playCount++;
    }

    public class AudioListener : Component
    {
        public static float volume = 1;
    }

    public static class Time
    {
        // One fixed step a frame.
        public const float deltaTime = 0.02f;
    }

    public static class Input
    {
        // Set by the host for the one frame after it presses the button.
        internal static bool pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so the maximum is never returned; Unity's float Range can
        /// return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Application
    {
        public static void Quit() => Host.running = false;
    }

    // Kept in a text file, a line "key=value" each: $PLAYERPREFS_PATH, or playerprefs.txt in the working folder.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";

        static Dictionary<string, string> Prefs() => prefs ??= !File.Exists(Path) ? new Dictionary<string, string>()
            : File.ReadAllLines(Path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

        static void Set(string key, string value)
        {
            if (value == null)
                Prefs().Remove(key);
            else
                Prefs()[key] = value;
            File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs().TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Prefs().TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void DeleteKey(string key) => Set(key, null);
        public static void DeleteAll() => Prefs().Keys.ToList().ForEach(DeleteKey);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        /// <summary>
        /// Setting value invokes no handler here; in Unity, a change to a Slider's value invokes
        /// onValueChanged with the new value.
        /// </summary>
        public float value = 1;
        // Not the engine's API: the handlers the scene wires to the slider, which the host calls when it moves.
        public System.Action onValueChanged;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int active;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Destroys the scene before, makes the new one (Awake as each behaviour is added), then starts it.
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.ForEach(Object.Destroy);
            GameObject.scene.Clear();
            Host.scenes[active = sceneBuildIndex]();
            Host.StartNew();
        }
    }
}
