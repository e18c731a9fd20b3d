using System;
using UnityEngine;

namespace PaperToss.Configs
{
    /// <summary>
    /// Curves over a 0..1 progress for alpha, scale and Z rotation; the rotation curve is
    /// multiplied by zRotationStrength degrees.
    /// </summary>
    [Serializable]
    public class CanvasSpriteAnimationProperties
    {
        public AnimationCurve alphaAnimation;
        public AnimationCurve scaleAnimation;
        public AnimationCurve zRotationAnimation;
        public float zRotationStrength;
        public float animationDuration;
        public bool destroyOnEnd;
    }
}
