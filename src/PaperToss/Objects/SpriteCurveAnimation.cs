/*
 * Drives a sprite's alpha, uniform scale and, optionally, z rotation from curves in the shared
 * animation config, evaluated at the progress the base class supplies.
 */
using UnityEngine;

namespace PaperToss.Objects
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteCurveAnimation : MonoAnimation
    {
        private SpriteRenderer spriteRenderer;

        /// <summary>
        /// The renderer is cached and frame 0 is shown before the base applies playOnStart.
        /// </summary>
        protected override void OnEnable()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            UpdateAnimation(0f);
            base.OnEnable();
        }

        public override void UpdateAnimation(float percentOfAnimCompleted)
        {
            var col = spriteRenderer.color;
            col.a = config.alphaAnimation.Evaluate(percentOfAnimCompleted);
            spriteRenderer.color = col;
            transform.localScale = Vector3.one * config.scaleAnimation.Evaluate(percentOfAnimCompleted);
            // Rotation is only written above 0.05 strength; a curve value of 0.5 with strength 90
            // gives 45 degrees about z.
            if (config.zRotationStrength > 0.05f) transform.localRotation =
                                                      Quaternion.Euler(Vector3.forward * config.zRotationAnimation.Evaluate(
                                                          percentOfAnimCompleted) * config.zRotationStrength);
            // The flag is recomputed from the clamped value, so a looped wrap that passes 0 clears
            // the flag the base class set.
            animCompleted = Mathf.Abs(percentOfAnimCompleted - 1) < 0.05f;
        }
    }
}
