// Stand-in of the Unity engine (UnityEngine), which no registry serves: only the members that the
// game's scripts call, plus what the start needs to do the host's part (GameObject.AddComponent,
// SendMessage, Camera.main and Screen set by the host). It draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        readonly List<Component> components = new List<Component>();

        public Transform transform { get; } = new Transform();
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name, public or not, on every component that has it.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                // A method found on no component is skipped without any message here, whereas
                // Unity's SendMessage reports an error by default when nothing receives it.
                method?.Invoke(component, null);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform
    {
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class SpriteRenderer : Component
    {
        public Bounds bounds;
    }

    public class Camera : Component
    {
        public static Camera main { get; set; }
        public float orthographicSize;
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only records whether a clip is set and plays no sound, unlike Unity, which starts
        /// playback.
        /// </summary>
        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }

    public class AudioClip { }

    public class Sprite { }

    public class Material { }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void SetInt(string key, int value) => values[key] = value;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;

        /// <summary>
        /// Writes nothing here, whereas Unity's Save stores the values to disk.
        /// </summary>
        public static void Save() { }

        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI { }

namespace UnityEngine.SocialPlatforms { }
