// Stands in for the Unity engine's scene manager. Scene files are not written: a loaded scene
// starts empty and the host fills it. Loads and unloads finish at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    internal class SceneData
    {
        public string name;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public string name => data?.name;
        public GameObject[] GetRootGameObjects() => data.roots.ToArray();
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static readonly List<SceneData> scenes = new List<SceneData>();
        internal static SceneData active;

        public static int sceneCount => scenes.Count;
        public static Scene GetActiveScene() => new Scene(active);
        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name));

        public static bool SetActiveScene(Scene scene)
        {
            if (!scenes.Contains(scene.data))
            {
                throw new ArgumentException("SceneManager.SetActiveScene failed; the scene is not loaded.");
            }
            active = scene.data;
            return true;
        }

        /// <summary>Single unloads every loaded scene with its objects first; the first scene loaded becomes active.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData scene in scenes.ToArray())
                {
                    Unload(scene);
                }
            }
            scenes.Add(new SceneData { name = sceneName });
            active = active ?? scenes[scenes.Count - 1];
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // The last loaded scene can be unloaded here, which leaves no active scene; Unity
            // refuses to unload the last scene.
            Unload(scenes.First(s => s.name == sceneName));
            return new AsyncOperation();
        }

        internal static void Unload(SceneData scene)
        {
            foreach (GameObject root in scene.roots.ToArray())
            {
                Engine.DestroyNow(root);
            }
            scenes.Remove(scene);
            if (active == scene)
            {
                active = scenes.FirstOrDefault();
            }
        }
    }
}
