// Stand-in for the Tapjoy ad SDK's runtime (TapjoyUnity): the hooks its scene init sets and calls; the runtime keeps and logs the scene events it is handed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TapjoyUnity
{
    public abstract class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId() => null;
    }
}

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static bool Installed { get; private set; }

        public static void Install() => Installed = true;
    }
}

namespace TapjoyUnity.Internal.UnityCompat
{
    public class SceneCompat
    {
        public SceneCompat(Scene scene, bool isValid, int buildIndex, string name, string path)
        {
            this.isValid = isValid;
            this.name = name;
        }

        public bool isValid { get; }
        public string name { get; }
    }

    /// <summary>
    /// The engine's side of the runtime: the scene queries it is given and the scene events it is handed.
    /// </summary>
    public static class UnityDependency
    {
        public static readonly List<string> SceneEvents = new List<string>();

        public static Func<int> sceneCount;
        public static Func<SceneCompat> GetActiveScene;
        public static Func<int, SceneCompat> GetSceneAt;
        public static Func<object, string> ToJson;

        public static void OnSceneLoaded(SceneCompat scene, int mode) =>
            Keep($"scene loaded: {scene.name} (mode {mode}, {sceneCount()} open, active {GetActiveScene().name})");

        public static void OnSceneUnloaded(SceneCompat scene) => Keep($"scene unloaded: {scene.name}");

        public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene) =>
            Keep($"active scene changed: {(oldScene.isValid ? oldScene.name : "none")} -> {newScene.name}");

        private static void Keep(string sceneEvent)
        {
            SceneEvents.Add(sceneEvent);
            Debug.Log("[Tapjoy] " + sceneEvent);
        }
    }
}
