// Stand-in for the engine player's own side (UnityEngine): what a host does around the game's scripts. Used only by example/ and tests/.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FRAME_TIME = 1f / 60f;

        private static int sceneHandles;

        public static void SetDataPaths(string dataPath, string persistentDataPath)
        {
            Application.dataPath = dataPath;
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Reset();
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.safeArea = new Rect(0, 0, width, height);
        }

        /// <summary>
        /// Unloads the open scene and builds the new one; Awake and OnEnable wait until the build has
        /// set every field, then sceneLoaded and activeSceneChanged fire.
        /// </summary>
        public static void LoadScene(string name, Action build)
        {
            Engine.Reset();
            SceneManager.Unload();
            Engine.loading = true;
            try
            {
                build();
            }
            finally
            {
                Engine.FinishLoading();
            }

            SceneManager.Loaded(new Scene(++sceneHandles, name));
        }

        public static void RunFrames(int frames)
        {
            for (var i = 0; i < frames; i++) Engine.Frame(FRAME_TIME);
        }

        public static void RunSeconds(float seconds) => RunFrames(Mathf.Max(1, (int) Math.Round(seconds / FRAME_TIME)));

        /// <summary>
        /// The touches and keys of the next frame still to come.
        /// </summary>
        public static void QueueFrame(Touch[] touches, params KeyCode[] keys) => Input.frames.Enqueue((touches, keys));

        public static int QueuedFrames => Input.frames.Count;

        /// <summary>
        /// The clips played since the last call.
        /// </summary>
        public static List<string> TakeSounds()
        {
            var sounds = AudioSource.played.ToList();
            AudioSource.played.Clear();
            return sounds;
        }

        /// <summary>
        /// The editor's gizmo pass: OnDrawGizmos on every active script, and the lines they drew.
        /// </summary>
        public static List<(Vector3 from, Vector3 to, Color color)> DrawGizmos()
        {
            Gizmos.lines.Clear();
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>()) Engine.Send(behaviour, "OnDrawGizmos");
            return Gizmos.lines.ToList();
        }

        /// <summary>
        /// Destroys the scene and clears the engine's state: time, input, loaded assets, sounds and physics.
        /// </summary>
        public static void Reset()
        {
            Engine.Reset();
            SceneManager.Unload();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Physics2D.Reset();
            AudioSource.played.Clear();
            Gizmos.lines.Clear();
        }
    }
}
