// Stand-in for the Unity engine: only the members the level scripts and their host call, under
// Unity's names. No physics, rendering or navigation is simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>The active objects of the loaded scene, and their components, of type T.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            SceneManager.loaded.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.loaded.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only flips the flag. Unlike Unity, turning an object on here calls no Awake, OnEnable or
        /// Start, and turning it off calls no OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            FindObjectsOfType<GameObject>().Where(g => g.tag == tag).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>Calls methodName, public or not, on each MonoBehaviour of this active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = behaviour.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A message that no behaviour handles is skipped silently, whereas Unity by
                // default logs an error when there is no receiver.
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null,
                    method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);

        public void LookAt(Transform target)
        {
            var direction = target.position - position;
            if (direction.magnitude > 0) forward = direction * (1 / direction.magnitude);
        }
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

        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Adds the force straight to velocity. Unity's default Force mode instead scales the force
        /// by mass and the time step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity = velocity + force;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color black => new Color { a = 1 };
    }

    public class Material
    {
        public Color color;
        public Material() { }
        public Material(Material source) => color = source.color;
    }

    public class Renderer : Component
    {
        Material[] own;
        public Material[] sharedMaterials;

        /// <summary>This renderer's own copies of sharedMaterials, made at first read.</summary>
        public Material[] materials => own ??= sharedMaterials.Select(m => new Material(m)).ToArray();
        public Material material => materials[0];
    }

    public class Animator : Behaviour
    {
        /// <summary>The state and trigger names given to Play and SetTrigger, in order.</summary>
        public readonly List<string> calls = new List<string>();
        public void Play(string stateName) => calls.Add(stateName);
        public void SetTrigger(string name) => calls.Add(name);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key) => values.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => values[key] = value;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> loaded = new List<GameObject>();
        static Scene active;

        /// <summary>Unloads the scene's objects and makes sceneName the active scene.</summary>
        public static void LoadScene(string sceneName)
        {
            // Drops the old objects at once and calls no OnDestroy; Unity finishes a scene load
            // only in the next frame.
            loaded.Clear();
            active.name = sceneName;
        }

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
