// Stand-in for the engine's scene loading (UnityEngine.SceneManagement): each scene is the code
// that builds its objects, registered by build index and name; loads and unloads take effect at
// the start of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public class Scene
    {
        public string name;
        public int buildIndex;

        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.scene == this && o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> registered = new Dictionary<int, (string name, Action build)>();
        static readonly List<Action> pending = new List<Action>();
        internal static readonly List<Scene> loaded = new List<Scene>();
        internal static readonly Scene dontDestroy = new Scene { name = "DontDestroyOnLoad", buildIndex = -1 };
        internal static Scene building;
        internal static Scene active;

        public static void Register(int buildIndex, string name, Action build) => registered[buildIndex] = (name, build);

        /// <summary>
        /// A name that was never registered makes First throw in this stub, while Unity only logs
        /// an error and loads nothing.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(registered.First(s => s.Value.name == name).Key, mode);

        public static void LoadScene(int buildIndex, LoadSceneMode mode = LoadSceneMode.Single) => pending.Add(() => Load(buildIndex, mode));

        /// <summary>
        /// This returns nothing and loads the whole scene at the next frame's start, while Unity
        /// returns an AsyncOperation and may take several frames.
        /// </summary>
        public static void LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(name, mode);

        public static void LoadSceneAsync(int buildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(buildIndex, mode);

        public static void UnloadSceneAsync(string name) => pending.Add(() => Unload(loaded.FirstOrDefault(s => s.name == name)));

        internal static void Reset()
        {
            registered.Clear();
            pending.Clear();
            loaded.Clear();
            building = active = null;
        }

        internal static void Apply()
        {
            List<Action> due = pending.ToList();
            pending.Clear();
            due.ForEach(load => load());
        }

        static void Load(int buildIndex, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                loaded.ToList().ForEach(Unload);
            }
            // An unregistered index still loads here, as an empty scene named by its number, while
            // Unity logs an error instead.
            registered.TryGetValue(buildIndex, out (string name, Action build) entry);
            Scene scene = new Scene { name = entry.name ?? buildIndex.ToString(), buildIndex = buildIndex };
            loaded.Add(scene);
            active ??= scene;
            building = scene;
            entry.build?.Invoke();
            building = null;
            foreach (GameObject root in scene.GetRootGameObjects())
            {
                Engine.Wake(root);
            }
        }

        static void Unload(Scene scene)
        {
            if (scene == null)
            {
                return;
            }
            loaded.Remove(scene);
            foreach (GameObject root in scene.GetRootGameObjects())
            {
                root.Remove();
            }
            if (active == scene)
            {
                active = loaded.FirstOrDefault();
            }
        }
    }
}
