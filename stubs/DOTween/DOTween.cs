// Stand-in for DOTween (DG.Tweening): value tweens, sequences and the shortcuts the game calls, advanced every frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        OutSine,
        OutQuad,
        InCubic,
        InExpo,
        OutExpo,
        InBack,
        OutBack,
        InBounce,
        OutBounce,
        InOutBounce,
        InFlash
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal bool unscaled;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal bool started;
        internal bool finished;
        internal float elapsed;

        internal abstract float Length { get; }

        /// <summary>
        /// One loop; with includeLoops, all of them (infinite for endless loops).
        /// </summary>
        public float Duration(bool includeLoops = true) => includeLoops ? (loops < 0 ? float.PositiveInfinity : Length * loops) : Length;

        internal float FullLength => delay + Duration();

        internal abstract void Startup();

        internal abstract void Apply(float position);

        /// <summary>
        /// Places the tween at a time counted from its creation, delay included; it starts, loops
        /// and completes as that time passes.
        /// </summary>
        internal void Goto(float time)
        {
            if (finished || time < delay) return;
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }

            var t = time - delay;
            if (loops >= 0 && t >= Length * loops)
            {
                Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
                finished = true;
                onComplete?.Invoke();
                return;
            }

            var loop = (int) Math.Floor(t / Length);
            var position = t / Length - loop;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - position : position);
        }

        internal void Kill(bool complete)
        {
            if (complete && !finished && loops >= 0) Goto(FullLength);
            finished = true;
            DOTween.tweens.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SetFrom();
    }

    public sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly float duration;
        private T startValue;
        private T endValue;
        private bool from;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override float Length => duration;

        internal override void Startup()
        {
            if (!from) startValue = getter();
        }

        internal override void Apply(float position) => setter(lerp(startValue, endValue, Easing.Evaluate(ease, position, overshoot)));

        /// <summary>
        /// Runs from the given value to the current one, jumping to the given value at once.
        /// </summary>
        internal override void SetFrom()
        {
            from = true;
            startValue = endValue;
            endValue = getter();
            setter(startValue);
        }
    }

    /// <summary>
    /// Append places a tween after everything before it; Join places it with the last one placed.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<(Tween tween, float position)> items = new List<(Tween, float)>();
        private float lastPosition;

        internal Sequence() => ease = Ease.Linear;

        internal override float Length => items.Count == 0 ? 0 : items.Max(i => i.position + i.tween.FullLength);

        public Sequence Append(Tween tween) => Insert(tween, Length);

        public Sequence Join(Tween tween) => Insert(tween, lastPosition);

        /// <summary>
        /// Tweens can be added at any time in this stub, unlike DOTween, which refuses to add to a
        /// sequence once it has started.
        /// </summary>
        private Sequence Insert(Tween tween, float position)
        {
            DOTween.tweens.Remove(tween);
            items.Add((tween, position));
            lastPosition = position;
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float position)
        {
            // The position passed in is used as it is, so an ease set on a Sequence has no effect
            // in this stub, unlike DOTween, where the ease shapes the whole sequence's timeline.
            foreach (var (tween, start) in items) tween.Goto(position * Length - start);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent runner;

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));

        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));

        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Add(new TweenerCore<Color>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));

        public static Sequence Sequence() => Add(new Sequence());

        public static bool IsTweening(object target) => tweens.Any(t => !t.finished && ReferenceEquals(t.target, target));

        private static T Add<T>(T tween) where T : Tween
        {
            // The runner is not kept across scene loads here, unlike DOTween's own [DOTween]
            // object, which is marked DontDestroyOnLoad; so loading a new scene destroys this
            // runner and clears every running tween.
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            tweens.Add(tween);
            return tween;
        }

        internal static void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                tween.elapsed += tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                tween.Goto(tween.elapsed);
                if (tween.finished) tweens.Remove(tween);
            }
        }
    }

    /// <summary>
    /// Advances the tweens each frame; the tweens go with it when its scene is unloaded.
    /// </summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update() => DOTween.Update();

        private void OnDestroy() => DOTween.tweens.Clear();
    }

    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float t, float overshoot)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutSine:
                    return Mathf.Sin(t * Mathf.PI / 2);
                // InFlash is a plain quadratic curve in this stub, unlike DOTween, where the Flash
                // eases flash back and forth and read overshoot as the number of flashes.
                case Ease.InFlash:
                    return t * t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.InExpo:
                    return t <= 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
                case Ease.OutExpo:
                    return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
                case Ease.InBack:
                    return t * t * ((overshoot + 1) * t - overshoot);
                case Ease.OutBack:
                    return 1 + (t - 1) * (t - 1) * ((overshoot + 1) * (t - 1) + overshoot);
                case Ease.InBounce:
                    return 1 - OutBounce(1 - t);
                case Ease.OutBounce:
                    return OutBounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.ease = ease;
            t.overshoot = overshoot;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// -1 loops without end.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>
        /// True runs the tween on unscaled time, so it plays while time is stopped.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T From<T>(this T t) where T : Tweener
        {
            t.SetFrom();
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween => t;

        /// <summary>
        /// With complete, the tween jumps to its end and runs OnComplete first; a null tween is ignored.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false) => t?.Kill(complete);
    }

    public static class ShortcutExtensions
    {
        private static T Target<T>(T tween, object target) where T : Tween
        {
            tween.target = target;
            return tween;
        }

        public static TweenerCore<float> DOMoveY(this Transform target, float endValue, float duration) => Target(DOTween.To(
            () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration), target);

        public static TweenerCore<float> DOLocalMoveY(this Transform target, float endValue, float duration) => Target(DOTween.To(
            () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z),
            endValue, duration), target);

        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration) =>
            Target(DOTween.To(() => target.localScale, s => target.localScale = s, Vector3.one * endValue, duration), target);

        public static TweenerCore<float> DOMoveX(this Rigidbody2D target, float endValue, float duration) => Target(DOTween.To(
            () => target.position.x, x => target.MovePosition(new Vector2(x, target.position.y)), endValue, duration), target);

        public static TweenerCore<float> DOMoveY(this Rigidbody2D target, float endValue, float duration) => Target(DOTween.To(
            () => target.position.y, y => target.MovePosition(new Vector2(target.position.x, y)), endValue, duration), target);

        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration) =>
            Target(DOTween.To(() => target.alpha, a => target.alpha = a, endValue, duration), target);

        public static TweenerCore<float> DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration) => Target(DOTween.To(
            () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration), target);

        public static int DOKill(this Component target, bool complete = false)
        {
            var killed = DOTween.tweens.Where(t => ReferenceEquals(t.target, target)).ToList();
            foreach (var tween in killed) tween.Kill(complete);
            return killed.Count;
        }
    }
}
