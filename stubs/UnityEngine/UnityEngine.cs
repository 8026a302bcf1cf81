// Stand-in for the Unity engine, which cannot run here: only the engine API that src/ calls, with
// the engine's behaviour, and Host, through which a program plays the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's part: the scene, its clock and its input, run one frame at a time.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, float due, string method)> invokes = new List<(MonoBehaviour, float, string)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static float time;
        internal static HashSet<string> buttonsDown = new HashSet<string>();
        static HashSet<string> pressed = new HashSet<string>();

        /// <summary>A GameObject that stays out of the scene until it is instantiated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>The button goes down in the next frame.</summary>
        public static void Press(string buttonName) => pressed.Add(buttonName);

        /// <summary>Start (once) and Update, then the Invoked methods whose time has come, then the coroutines.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            time += seconds;
            buttonsDown = pressed;
            pressed = new HashSet<string>();
            foreach (var behaviour in scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!behaviour.gameObject.inScene) continue;
                if (!behaviour.started) { behaviour.started = true; behaviour.Call("Start"); }
                behaviour.Call("Update");
            }
            foreach (var invoke in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner.gameObject.inScene) invoke.owner.Call(invoke.method);
            }
            foreach (var coroutine in coroutines.ToList())
                if (!coroutine.owner.gameObject.inScene || !coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
        }
    }

    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, Quaternion.identity);

        /// <summary>Copies the components with their public fields, as from a prefab, then wakes them in the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the given rotation is ignored, and the copy gets no children of the
            // original.
            var copy = new GameObject(original.name + "(Clone)", false) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                // Only public fields are copied; Unity also copies private fields marked for
                // serialization.
                foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(clone, field.GetValue(component));
                copy.Add(clone);
            }
            copy.inScene = true;
            Host.scene.Add(copy);
            foreach (var behaviour in copy.components.OfType<MonoBehaviour>()) behaviour.Call("Awake");
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            // Unity destroys at the end of the frame and calls OnDestroy; here the object leaves
            // the scene at once.
            obj.inScene = false;
            Host.scene.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.inScene = inScene;
            if (inScene) Host.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Add(new T());
            if (inScene) (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity throws for a tag that is not defined; this stub just returns no objects.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.scene.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Setting the parent here only stores it; Unity also keeps the world position and links
        /// the child into the parent's hierarchy.
        /// </summary>
        public Transform parent { get; set; }

        /// <summary>
        /// Unity translates along the object's own rotated axes by default; this stub adds straight
        /// to the position.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position.x += x;
            position.y += y;
            position.z += z;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, Host.time + time, methodName));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Host.coroutines.Add((this, routine));
        }

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(this, null);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float sqrMagnitude => x * x + y * y + z * z;

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>A blank placeholder with a name: the stand-in draws nothing.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material material { get; } = new Material();
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => Host.buttonsDown.Contains(buttonName);
    }
}
