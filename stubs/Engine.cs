// Stand-in for the Unity engine (UnityEngine): no rendering, no device; it builds objects, runs
// the scripts' Awake, Start and Update, coroutines and tweens one fixed frame at a time, and
// prints what would be heard or opened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static IEnumerable<GameObject> Objects => objects;

        public static IEnumerable<Scene> Scenes => SceneManager.loaded.Append(SceneManager.dontDestroy);

        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            DOTween.tweens.Clear();
            PlayerPrefs.prefs.Clear();
            Input.pressed.Clear();
            Input.down.Clear();
            SceneManager.Reset();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
            {
                Frame();
            }
        }

        // What starts during a frame first runs in the next one, so a zero-length tween or a
        // wait begun now lands a frame later.
        public static void Frame()
        {
            SceneManager.Apply();
            Input.Next();
            List<Coroutine> waiting = coroutines.ToList();
            List<Tween> tweening = DOTween.tweens.ToList();
            behaviours.RemoveAll(m => m.gameObject.destroyed);
            foreach (MonoBehaviour script in behaviours.ToList())
            {
                if (script.gameObject.activeInHierarchy)
                {
                    if (!script.started)
                    {
                        script.started = true;
                        script.Call("Start");
                    }
                    script.Call("Update");
                }
            }
            foreach (Coroutine routine in waiting)
            {
                if (routine.owner.gameObject.destroyed || ((routine.wait -= Time.deltaTime) < 0.0001f && !routine.Next()))
                {
                    coroutines.Remove(routine);
                }
            }
            foreach (Tween tween in tweening)
            {
                if (DOTween.tweens.Contains(tween) && tween.Goto(tween.elapsed += Time.deltaTime))
                {
                    DOTween.tweens.Remove(tween);
                }
            }
        }

        internal static void Wake(GameObject go)
        {
            if (SceneManager.building != null || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>().Where(m => !m.awoken))
            {
                script.awoken = true;
                script.Call("Awake");
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Takes the position as the copy's local anchoredPosition and ignores the rotation,
        /// whereas Unity's Instantiate applies both.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = (original as GameObject).Copy(null);
            copy.transform.anchoredPosition = position;
            Engine.Wake(copy);
            return copy as T;
        }

        /// <summary>
        /// Removes the object and its children from their parent at once, so childCount drops
        /// immediately; Unity delays the destruction until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject).Remove();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject).ownScene = SceneManager.dontDestroy;
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        internal Scene ownScene;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            ownScene = SceneManager.building ?? SceneManager.active;
            // Every object gets a RectTransform here, while Unity gives objects created this way a
            // plain Transform.
            transform = new RectTransform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public RectTransform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Scene scene => transform.parent == null ? ownScene : transform.parent.gameObject.scene;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script)
            {
                Engine.behaviours.Add(script);
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.anchoredPosition = transform.anchoredPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Clone());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Remove();
            }
            destroyed = true;
            Engine.objects.Remove(this);
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public RectTransform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone()
        {
            // A shallow copy: fields pointing at other objects in the copied tree still point at
            // the originals, whereas Unity's Instantiate redirects them into the copy.
            Component copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour script)
            {
                script.awoken = script.started = false;
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            // The local anchoredPosition stays as it was when the parent changes; Unity's parent
            // setter keeps the world position instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Next())
            {
                Engine.coroutines.Add(coroutine);
            }
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;

        internal bool Next()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            wait = routine.Current is WaitForSeconds delay ? delay.seconds : 0;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts 0.01 seconds here; in Unity, deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 0.01f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only F is defined, so the key command rejects every other key name; Unity's KeyCode
        /// lists every key.
        /// </summary>
        F
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void Press(KeyCode key) => pressed.Add(key);

        internal static void Next()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;

        public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float value ? value : 0;

        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static void SetFloat(string key, float value) => prefs[key] = value;

        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address, where Unity's OpenURL opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open " + url);
    }

    public static class Handheld
    {
        /// <summary>
        /// Prints a line instead of vibrating the device.
        /// </summary>
        public static void Vibrate() => Console.WriteLine("Vibrate");
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool mute;
        public float volume = 1;
        public AudioClip clip;

        public void PlayOneShot(AudioClip sound)
        {
            if (!mute)
            {
                Console.WriteLine("Play " + sound.name);
            }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 one => new Vector3(1, 1, 1);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);

        public static Color yellow => new Color(1, 0.92f, 0.016f);

        public static Color red => new Color(1, 0, 0);

        public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }
}
