// Stand-in for the engine's built-in components (UnityEngine): renderers, sprites, audio, particles, animation, camera and canvas.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public int sortingOrder { get; set; }
        [field: SerializeField] public string sortingLayerName { get; set; } = "Default";
    }

    public enum SpriteMaskInteraction
    {
        None,
        VisibleInsideMask
    }

    public class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public Color color { get; set; } = Color.white;
        [field: SerializeField] public SpriteMaskInteraction maskInteraction { get; set; }
    }

    public class SpriteMask : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }
    }

    public class TrailRenderer : Renderer
    {
        [field: SerializeField] public bool emitting { get; set; } = true;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Each play is recorded, so a run can show what was heard.
    /// </summary>
    public class AudioSource : Behaviour
    {
        internal static readonly List<string> played = new List<string>();

        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1;
        [field: SerializeField] public bool loop { get; set; }

        public void Play()
        {
            if (clip == null) return;
            played.Add(loop ? clip.name + " (loop)" : clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) played.Add(oneShot.name);
        }
    }

    /// <summary>
    /// Draws nothing: playing and stopping have nothing to show.
    /// </summary>
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Loop = 2
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        internal bool playing;

        internal AnimationState(AnimationClip clip)
        {
            wrapMode = clip.wrapMode;
        }

        public WrapMode wrapMode { get; set; }
        public float normalizedTime { get; set; }
    }

    /// <summary>
    /// Plays its clip by state: a clip that does not loop stops playing once its time reaches the end.
    /// </summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        [field: SerializeField] public AnimationClip clip { get; set; }

        /// <summary>
        /// Only the component's own clip gets a state, made the first time its name is asked for,
        /// and any other name gives null; Unity's Animation has a state for every clip added to the
        /// component.
        /// </summary>
        public AnimationState this[string clipName] => states.TryGetValue(clipName, out var state)
            ? state
            : clip != null && clip.name == clipName ? states[clipName] = new AnimationState(clip) : null;

        public bool isPlaying
        {
            get
            {
                var state = clip == null ? null : this[clip.name];
                return state != null && state.playing && (state.wrapMode == WrapMode.Loop || state.normalizedTime < 1);
            }
        }

        public bool Play()
        {
            var state = clip == null ? null : this[clip.name];
            if (state == null) return false;
            state.normalizedTime = 0;
            state.playing = true;
            return true;
        }

        public void Stop()
        {
            foreach (var state in states.Values) state.playing = false;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public float aspect => (float) Screen.width / Screen.height;

        /// <summary>
        /// Orthographic: screen pixels map linearly onto the view, whose height is twice orthographicSize.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The view is always treated as orthographic and the camera's rotation is ignored,
            // whereas Unity's Camera handles perspective projection and rotation.
            var centre = transform.position;
            return new Vector3(
                centre.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                centre.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize,
                centre.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        [SerializeField] private float m_Alpha = 1;

        public float alpha
        {
            get => m_Alpha;
            set => m_Alpha = Mathf.Clamp01(value);
        }

        [field: SerializeField] public bool interactable { get; set; } = true;
        [field: SerializeField] public bool blocksRaycasts { get; set; } = true;
    }
}
