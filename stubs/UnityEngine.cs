// Stand-in for the Unity engine (namespace UnityEngine), not Unity itself: the objects, frames,
// coroutines, plain 2D physics and scenes that the game's scripts call, run the way Unity runs them.
// Nothing is drawn and no sound is played. Engine is the host's side: scenes and one frame a call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float k) => new Vector2(a.x * k, a.y * k);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public struct Quaternion { public static Quaternion identity => default; }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// The frame time is fixed at 1/60 s times timeScale, so 60 frames always make one scaled
        /// second; Unity's deltaTime follows the real time each frame took.
        /// </summary>
        public static float timeScale = 1;
        /// <summary>Every frame is 1/60 s of real time, scaled by timeScale.</summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory and are gone when the process ends, unlike Unity, which saves
        /// PlayerPrefs between runs.
        /// </summary>
        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        internal static string pending;
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Takes effect at the end of the frame; an unknown scene changes nothing.</summary>
        public static void LoadLevel(string name)
        {
            if (Engine.scenes.ContainsKey(name)) pending = name;
            else Console.Error.WriteLine($"Scene '{name}' couldn't be loaded: no builder is registered under that name");
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Object
    {
        internal bool destroyed;

        /// <summary>As in Unity, a missing or destroyed object counts as false.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// The copy is always made active and the rotation argument is ignored; Unity gives an
        /// inactive original an inactive copy and applies the rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Engine.Copy(original, null);
            copy.transform.position = position;
            copy.SetActive(true);
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0) => Engine.doomed.Add((obj, Engine.time + t));

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;
        public Collider2D collider2D => GetComponent<Collider2D>();
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        internal GameObject Clone()
        {
            // Fields are copied as they are, so a reference to an object inside the original still
            // points at the original. Unity's Instantiate redirects such references to the
            // matching copies.
            var copy = (GameObject)MemberwiseClone();
            copy.components = components.Select(c => c.Clone(copy)).ToList();
            copy.transform = copy.GetComponent<Transform>();
            Engine.objects.Add(copy);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public string name => gameObject.name;
        public Collider2D collider2D => gameObject.collider2D;
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour m) m.started = false;
            return copy;
        }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Console.Error.WriteLine(message);

        /// <summary>Runs the routine at once up to its first yield; the frames run the rest.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
        internal Transform up;

        internal Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

        /// <summary>A child follows its parent's position and scale (rotation is not applied).</summary>
        public Vector3 position
        {
            get => up == null ? localPosition : up.position + Vector3.Scale(up.lossyScale, localPosition);
            set
            {
                if (up == null) { localPosition = value; return; }
                Vector3 from = up.position, s = up.lossyScale;
                localPosition = new Vector3((value.x - from.x) / s.x, (value.y - from.y) / s.y, value.z - from.z);
            }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => up;
            set { var p = position; up = value; position = p; }
        }

        public void Rotate(Vector3 angles) => eulerAngles += angles;
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>The box, before the object's scale.</summary>
        public Vector2 size = new Vector2(1, 1);

        internal (Vector2 min, Vector2 max) box
        {
            get
            {
                Vector2 p = transform.position;
                var s = transform.lossyScale;
                var half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
                return (p + half * -1, p + half);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;

        /// <summary>A force acts over one 0.02 s physics step; mass is floored at 0.0001 as in Unity.</summary>
        public void AddForce(Vector2 force) => velocity += force * (0.02f / Math.Max(mass, 0.0001f));
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class AudioClip : Object { public float length; }

    /// <summary>There is no audio device: Play plays nothing, but the clip counts as playing for
    /// its length, from the start.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        double start = double.MinValue;
        public bool isPlaying => clip && Engine.time < start + clip.length;
        public float time => isPlaying ? (float)(Engine.time - start) : 0;
        public void Play() => start = Engine.time;
    }

    public class SpriteRenderer : Component { public Color color = Color.white; }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D { public Collider2D collider; }

    public static class Physics2D
    {
        /// <summary>The nearest enabled collider on a layer in the mask that the circle meets along
        /// its path (the path is checked at ten steps).</summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            var found = Engine.colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0).ToList();
            for (int i = 0; i <= 10; i++)
            {
                var p = origin + direction * (distance * i / 10);
                foreach (var c in found)
                {
                    var (min, max) = c.box;
                    float dx = Math.Max(Math.Max(min.x - p.x, p.x - max.x), 0), dy = Math.Max(Math.Max(min.y - p.y, p.y - max.y), 0);
                    if (dx * dx + dy * dy <= radius * radius) return new RaycastHit2D { collider = c };
                }
            }
            return default;
        }
    }

    /// <summary>The host's side: scene builders by name, the loaded scene's objects, and Frame, which
    /// runs one frame: Starts, Updates, coroutines, physics and trigger entry, due Destroys, then a
    /// pending LoadLevel.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Scaled seconds since the process began.</summary>
        internal static double time;
        internal static readonly List<(GameObject obj, double when)> doomed = new List<(GameObject, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double when)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        const float touch = 0.01f;

        public static void Frame()
        {
            time += Time.deltaTime;
            // Only Start and Update are called here: Awake, OnEnable and OnDisable never run, and
            // SetActive just flips a flag, unlike Unity.
            foreach (var b in behaviours().Where(b => !b.started).ToList())
                if (b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours().Where(b => b.started).ToList())
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                // A routine is dropped only when its object is destroyed; Unity also stops an
                // object's coroutines when the object is deactivated.
                if (r.owner.gameObject.destroyed || time < r.when - 1e-6) continue;
                routines.Remove(r);
                Resume(r.owner, r.routine);
            }
            Physics();
            foreach (var d in doomed.ToList())
                if (time >= d.when - 1e-6) { doomed.Remove(d); Kill(d.obj); }
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
            if (Application.pending == null) return;
            foreach (var g in objects.ToList()) Kill(g);
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            Application.loadedLevelName = Application.pending;
            Application.pending = null;
            scenes[Application.loadedLevelName]();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        internal static IEnumerable<Collider2D> colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled);

        static IEnumerable<MonoBehaviour> behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());

        static void Call(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>Bodies fall and move by their velocity; one moving down onto a solid collider of
        /// another object stops on its top. Then trigger entry reaches the scripts of both objects.</summary>
        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                var t = body.transform;
                t.position = (Vector2)t.position + body.velocity * dt;
                var me = body.gameObject.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled && !c.isTrigger);
                // Only landing is resolved: bodies moving up or sideways pass through solid
                // colliders, unlike Unity, which blocks them from every side.
                if (me == null || body.velocity.y > 0) continue;
                foreach (var c in colliders().Where(c => !c.isTrigger && c.gameObject != body.gameObject).ToList())
                {
                    var (min, max) = me.box;
                    var (lo, hi) = c.box;
                    if (max.x > lo.x && min.x < hi.x && min.y < hi.y && min.y - body.velocity.y * dt >= hi.y - touch)
                    {
                        t.position = (Vector2)t.position + new Vector2(0, hi.y - min.y);
                        body.velocity.y = 0;
                    }
                }
            }
            var all = colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Any overlapping pair with a trigger gets OnTriggerEnter2D even when neither
                    // object has a Rigidbody2D, which Unity requires. OnTriggerStay2D and
                    // OnTriggerExit2D are never sent.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    foreach (var m in a.gameObject.GetComponents<MonoBehaviour>()) Call(m, "OnTriggerEnter2D", b);
                    foreach (var m in b.gameObject.GetComponents<MonoBehaviour>()) Call(m, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            var (amin, amax) = a.box;
            var (bmin, bmax) = b.box;
            return amin.x <= bmax.x + touch && bmin.x <= amax.x + touch && amin.y <= bmax.y + touch && bmin.y <= amax.y + touch;
        }

        /// <summary>Instantiate's copy: the object, its children and its components' field values.</summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = original.Clone();
            copy.transform.up = parent;
            foreach (var child in objects.Where(g => g.transform.up == original.transform).ToList()) Copy(child, copy.transform);
            return copy;
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
            foreach (var child in objects.Where(o => o.transform.parent == g.transform).ToList()) Kill(child);
        }
    }
}

// The game's scripts open this namespace (codebornboschongchong) and use none of it.
namespace UnityEngine.UI { static class Nothing { } }
