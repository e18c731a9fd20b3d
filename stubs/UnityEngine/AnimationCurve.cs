// Stand-in for the engine's AnimationCurve (UnityEngine): keys evaluated with Hermite tangents, clamped outside them.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent = 0, float outTangent = 0)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) =>
            new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));

        /// <summary>
        /// Unity also applies the curve's preWrapMode, postWrapMode and weighted tangents; this
        /// stub has neither, so times outside the keys always clamp.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            var last = keys[keys.Length - 1];
            if (time >= last.time) return last.value;

            var i = 1;
            while (keys[i].time < time) i++;
            var a = keys[i - 1];
            var b = keys[i];
            var span = b.time - a.time;
            var t = (time - a.time) / span;
            var t2 = t * t;
            var t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * span * a.outTangent
                   + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * span * b.inTangent;
        }
    }
}
