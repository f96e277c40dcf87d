// Stand-in for the Unity engine, not Unity itself: only the members the quiz scripts call,
// and a plain player loop that calls their Awake, Start, Update and OnDisable as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T>
    {
        private Action<T> calls;
        public void AddListener(Action<T> call) => calls += call;
        public void Invoke(T value) => calls?.Invoke(value);
    }
}

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Component => FindAnyObjectByType<T>();

        public static T FindAnyObjectByType<T>() where T : Component
        {
            return Component.all.OfType<T>().FirstOrDefault(found => found.gameObject.activeInHierarchy);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        public readonly GameObject parent;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            all.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public static GameObject Find(string name) => all.FirstOrDefault(found => found.activeInHierarchy && found.name == name);

        public static IEnumerable<GameObject> Shown() => all.Where(found => found.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Component.all.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? all.Where(child => child.parent == this)
                .Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Activating here runs Awake on newly active behaviours but never OnEnable, which Unity
        /// calls on every activation.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            List<MonoBehaviour> wasActive = PlayerLoop.Active();
            activeSelf = value;
            if (value)
            {
                PlayerLoop.Wake();
            }
            foreach (MonoBehaviour behaviour in wasActive.Where(behaviour => behaviour.awoken && !behaviour.gameObject.activeInHierarchy))
            {
                behaviour.Call("OnDisable");
            }
        }
    }

    public class Component : Object
    {
        internal static readonly List<Component> all = new List<Component>();
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    // Loads a scene built in code, then runs its frames.
    public static class PlayerLoop
    {
        public static void Load(Action buildScene)
        {
            GameObject.all.Clear();
            Component.all.Clear();
            Application.isPlaying = true;
            buildScene();
            Wake();
        }

        internal static List<MonoBehaviour> Active()
        {
            return Component.all.OfType<MonoBehaviour>().Where(behaviour => behaviour.gameObject.activeInHierarchy).ToList();
        }

        internal static void Wake()
        {
            foreach (MonoBehaviour behaviour in Active().Where(behaviour => !behaviour.awoken))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in Component.all.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.gameObject.activeInHierarchy && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object; Unity's CreateInstance also runs the new instance's Awake
        /// and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object
    {
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        /// <summary>
        /// Log output goes to standard error here, leaving standard output to the screen text.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;
        /// <summary>
        /// Quit here only clears isPlaying, which ends the loop in Scene.Main; Unity's player
        /// closes the application instead.
        /// </summary>
        public static void Quit() => isPlaying = false;
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
        public string fileName;
    }
}
