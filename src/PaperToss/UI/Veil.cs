/*
 * Full-screen colour overlay that answers FadeOut and FadeIn events by tweening its polygon to
 * opaque black or to transparent over one second. It then raises FadeOutEnded or FadeInEnded so
 * listeners can continue after the transition.
 */
using PaperToss.Gameplay;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace PaperToss.UI
{
    [RequireComponent(typeof(UIPolygon))]
    public class Veil : MonoBehaviour
    {
        private const float DURATION = 1f;
        private UIPolygon uiPolygon;

        private void OnEnable()
        {
            GameEvents.FadeIn.AddListener(FadeIn);
            GameEvents.FadeOut.AddListener(FadeOut);
        }

        private void OnDisable()
        {
            GameEvents.FadeIn.RemoveListener(FadeIn);
            GameEvents.FadeOut.RemoveListener(FadeOut);
        }

        private void Start()
        {
            uiPolygon = GetComponent<UIPolygon>();
        }

        public void FadeOut()
        {
            // InExpo keeps the overlay almost clear until near the end of the second, then darkens
            // it quickly.
            DOTween.To(() => uiPolygon.color, x => uiPolygon.color = x, Color.black, DURATION)
                   .SetEase(Ease.InExpo)
                   .OnComplete(() => GameEvents.FadeOutEnded.Invoke());
        }

        public void FadeIn()
        {
            DOTween.To(() => uiPolygon.color, x => uiPolygon.color = x, Color.clear, DURATION)
                   .SetEase(Ease.OutExpo)
                   .OnComplete(() => GameEvents.FadeInEnded.Invoke());
        }
    }
}
