// Stand-in for the engine's scene management (UnityEngine.SceneManagement): the loaded scenes and their events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(int handle, string name)
        {
            this.handle = handle;
            this.name = name;
        }

        public int handle { get; }
        public string name { get; }
        public string path => name == null ? null : $"Assets/Scenes/{name}.unity";
        /// <summary>
        /// Every valid scene reports build index 0; Unity gives the scene's position in the build
        /// settings.
        /// </summary>
        public int buildIndex => IsValid() ? 0 : -1;

        public bool IsValid() => handle != 0;
    }

    public static class SceneManager
    {
        internal static readonly List<Scene> scenes = new List<Scene>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount => scenes.Count;

        public static Scene GetActiveScene() => scenes.Count > 0 ? scenes[scenes.Count - 1] : default;

        public static Scene GetSceneAt(int index) => scenes[index];

        internal static void Unload()
        {
            foreach (var scene in scenes.ToArray())
            {
                scenes.Remove(scene);
                sceneUnloaded?.Invoke(scene);
            }
        }

        internal static void Loaded(Scene scene)
        {
            var previous = GetActiveScene();
            scenes.Add(scene);
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
            activeSceneChanged?.Invoke(previous, scene);
        }
    }
}
