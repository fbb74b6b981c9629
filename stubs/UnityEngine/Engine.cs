// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only what the game's scripts and its start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Dead => destroyed;

        public static void Destroy(Object obj)
        {
            // Marks the object at once, so it counts as null from the next line on; Unity delays
            // destruction until the current update loop ends.
            obj.destroyed = true;
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Dead, bNull = (object)b == null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that nobody has given out returns null in this stub, unlike Unity, which throws
        /// for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => !g.destroyed && g.activeSelf && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        internal override bool Dead => destroyed || gameObject.destroyed;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;

        // Moves in the object's own space (its turn about y).
        public void Translate(Vector3 translation)
        {
            // Only the turn about y is applied, whereas Unity's Translate uses the object's full
            // rotation.
            float angle = eulerAngles.y * MathF.PI / 180, cos = MathF.Cos(angle), sin = MathF.Sin(angle);
            position += new Vector3(translation.x * cos + translation.z * sin, translation.y, translation.z * cos - translation.x * sin);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public class AndroidJavaObject
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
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

        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        /// <summary>
        /// Any index other than 0 or 1 gives z here; Unity throws for an index outside 0 to 2.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Ray
    {
        internal Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T unset) => prefs.TryGetValue(key, out object value) && value is T set ? set : unset;

        public static int GetInt(string key) => Get(key, 0);

        public static float GetFloat(string key) => Get(key, 0f);

        public static string GetString(string key) => Get(key, "");

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static void SetFloat(string key, float value) => prefs[key] = value;

        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float smoothDeltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        /// <summary>
        /// Draws nothing, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public static class LayerMask
    {
        // Unity's built-in layers; the host adds the project's user layers, as its layer settings do.
        public static readonly Dictionary<string, int> Layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };

        public static int NameToLayer(string layerName) => Layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
