/*
 * Slides a window down from above its parent while fading it in, and down out below while fading
 * it out. Each move takes 0.3 seconds and runs on unscaled time, so it still plays when
 * Time.timeScale is zero.
 */
using DG.Tweening;
using UnityEngine;

namespace CalsaLio.Windows
{
    public class DefaultWindowAnimation : IWindowAnimation
    {
        private const float DURATION = 0.3f;
        private readonly RectTransform rectTransform;
        private readonly RectTransform parentRectTransform;
        private readonly CanvasGroup canvasGroup;

        /// <summary>
        /// Half the parent's height plus half the window's. A parent of 1920 and a window of 800
        /// give 1360, which puts the window just past the parent's edge when pivots are centred.
        /// </summary>
        private float OffscreenPosition => (parentRectTransform.sizeDelta.y + rectTransform.sizeDelta.y) / 2f;

        public DefaultWindowAnimation(RectTransform rectTransform, CanvasGroup canvasGroup)
        {
            this.rectTransform = rectTransform;
            parentRectTransform = rectTransform.parent as RectTransform;
            this.canvasGroup = canvasGroup;
        }

        public float Show()
        {
            rectTransform.localPosition = new Vector3(0f, OffscreenPosition);
            canvasGroup.alpha = 0f;

            // The two tweens are joined to run in parallel, so the sequence's Duration is 0.3
            // seconds, and callers use that as their wait.
            return DOTween.Sequence().Join(rectTransform.DOLocalMoveY(0f, DURATION)
                    .SetEase(Ease.OutBack, 1f))
                .Join(canvasGroup.DOFade(1f, DURATION)
                    .SetEase(Ease.OutBack, 1f))
                    .SetUpdate(true).Duration();
        }

        public float Hide()
        {
            return DOTween.Sequence().Join(rectTransform.DOLocalMoveY(-OffscreenPosition, DURATION)
                    .SetEase(Ease.InBack, 1f))
                .Join(canvasGroup.DOFade(0f, DURATION)
                    .SetEase(Ease.InBack, 1f))
                .SetUpdate(true).Duration();
        }
    }
}
