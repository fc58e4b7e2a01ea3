// Stand-in for the Unity engine, not the real thing: only the members that src/ and the example
// call, doing their work in plain C# with no drawing and no sound. The host builds scenes through
// Engine.builder and runs them with Engine.Load and Engine.Step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { W, A, S, D, I, J, K, L, Space, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum ForceMode2D { Force }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Mathf
    {
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second in this stub, unlike Unity, where it is the measured
        /// time of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 450;
    }

    // Orthographic, centred on (0, 0), ten pixels a unit.
    public class Camera
    {
        const float PixelsPerUnit = 10;
        public static Camera main { get; } = new Camera();

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * PixelsPerUnit + Screen.width / 2f, p.y * PixelsPerUnit + Screen.height / 2f, p.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit, (p.y - Screen.height / 2f) / PixelsPerUnit, p.z);
    }

    // The host holds keys and clicks; a key is down in the first frame that it is held.
    public static class Input
    {
        static readonly Dictionary<KeyCode, int> heldFrom = new Dictionary<KeyCode, int>();
        static int clickFrame = -1;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKey(KeyCode key) => heldFrom.ContainsKey(key);
        public static bool GetKeyDown(KeyCode key) => heldFrom.TryGetValue(key, out int frame) && frame == Time.frameCount;
        public static bool GetMouseButtonDown(int button) => button == 0 && clickFrame == Time.frameCount;

        // From the next frame on, just these keys are held, each pressed anew.
        public static void Hold(params KeyCode[] keys)
        {
            heldFrom.Clear();
            foreach (KeyCode key in keys)
            {
                heldFrom[key] = Time.frameCount + 1;
            }
        }

        public static void Click(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            clickFrame = Time.frameCount + 1;
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject is marked. Passing a component does nothing here, unlike Unity, which
        /// removes that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.destroyed = true;
            }
        }

        public static GameObject Instantiate(GameObject original)
        {
            // Only name, tag and position carry over, and children are not copied, unlike Unity,
            // which also copies rotation and the whole child hierarchy.
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = original.transform.position;
            foreach (Component component in original.components.Where(c => c != original.transform))
            {
                // A shallow copy: fields still point where the original's did, unlike Unity, which
                // redirects references within the copied object to the copy.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool started;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool gone => destroyed || (transform.parent != null && transform.parent.gameObject.gone);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls Awake during AddComponent
            // on an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.Call(behaviour, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal void Tell(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        public void Rotate(Vector3 eulers)
        {
            // Only the z turn is kept, and % keeps a negative sum negative (-90 stays -90), unlike
            // Unity, whose eulerAngles run from 0 to 360.
            eulerAngles.z = (eulerAngles.z + eulers.z) % 360;
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        // The force acts for one frame.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * (Time.deltaTime / mass);
        }
    }

    // A box of this size around its object's position.
    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 point, Vector2 margin)
        {
            return Math.Abs(point.x - transform.position.x) * 2 < size.x + margin.x
                && Math.Abs(point.y - transform.position.y) * 2 < size.y + margin.y;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // Only the zero-length ray that the scripts cast: the collider under the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // Direction and distance are ignored. The first active collider whose box holds the
            // origin counts as hit, triggers included.
            return new RaycastHit2D { collider = Engine.Active<Collider2D>().FirstOrDefault(c => c.Contains(origin, Vector2.zero)) };
        }
    }

    public class Animator : Component
    {
        public string lastTrigger;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public int timesPlayed;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // Clip and volume are ignored. Nothing sounds; only the count rises.
            timesPlayed++;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    // The host's side: the scene's objects, the builder that makes a scene, and one frame.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<int> builder;
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Load(int buildIndex)
        {
            objects.Clear();
            invokes.Clear();
            touching.Clear();
            SceneManager.active = buildIndex;
            SceneManager.pending = null;
            builder(buildIndex);
        }

        // Start, Update, due Invokes, movement, new overlaps, removals, then a pending scene load.
        public static void Step()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (GameObject o in objects.ToList().Where(o => o.activeInHierarchy && !o.started))
            {
                o.started = true;
                o.Tell("Start", null);
            }
            foreach (GameObject o in objects.ToList().Where(o => o.activeInHierarchy))
            {
                o.Tell("Update", null);
            }
            foreach (var due in invokes.Where(i => i.due <= Time.time + 0.0001f).ToList())
            {
                invokes.Remove(due);
                Call(due.behaviour, due.method, null);
            }
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                // Bodies simply move by their velocity, with no gravity and no push-back from
                // solid colliders. In Unity, gravity pulls bodies down and solids stop each other.
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
            Touch();
            objects.RemoveAll(o => o.gone);
            invokes.RemoveAll(i => i.behaviour.gameObject.gone);
            if (SceneManager.pending != null)
            {
                Load(SceneManager.pending.Value);
            }
        }

        internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        // Boxes that begin to overlap, one with a body, tell both objects.
        static void Touch()
        {
            List<Collider2D> colliders = Active<Collider2D>();
            var bodies = new HashSet<Collider2D>(colliders.Where(c => c.GetComponent<Rigidbody2D>() != null));
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!(bodies.Contains(a) || bodies.Contains(b)) || !a.Contains(b.transform.position, b.size))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        bool trigger = a.isTrigger || b.isTrigger;
                        a.gameObject.Tell(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D { gameObject = b.gameObject });
                        b.gameObject.Tell(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        internal static bool Call(MonoBehaviour behaviour, string methodName, object value)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            return method != null;
        }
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
        internal static int active;
        internal static int? pending;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }
    }
}
