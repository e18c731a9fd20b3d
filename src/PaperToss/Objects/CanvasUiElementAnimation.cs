/*
 * Drives a UI graphic's alpha, scale and z rotation from the animation curves in the inherited
 * config, for any Graphic type chosen by the generic parameter. OnEnable applies the pose for
 * progress 0 before the base enable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PaperToss.Objects {
    public class CanvasUiElementAnimation<T> : MonoAnimation where T : Graphic {
        private RectTransform rectTransform;
        private T graphic;

        protected override void OnEnable() {
            graphic = GetComponent<T>();
            rectTransform = GetComponent<RectTransform>();
            UpdateAnimation(0);
            base.OnEnable();
        }

        /// <summary>
        /// Each call sets alpha, uniform scale, and z rotation (the curve value times
        /// zRotationStrength) for the given progress.
        /// </summary>
        public override void UpdateAnimation(float percentOfAnimCompleted) {
            var color = graphic.color;
            color.a = config.alphaAnimation.Evaluate(percentOfAnimCompleted);
            graphic.color = color;
            rectTransform.localScale = Vector3.one * config.scaleAnimation.Evaluate(percentOfAnimCompleted);
            rectTransform.localRotation = Quaternion.Euler(Vector3.forward
                                                           * config.zRotationAnimation.Evaluate(
                                                               percentOfAnimCompleted) *
                                                           config.zRotationStrength);
            // Completion means progress within 0.05 of 1; for example 0.96 counts as completed,
            // but 0.94 does not.
            animCompleted = Mathf.Abs(percentOfAnimCompleted - 1) < 0.05f;
        }
    }
}
