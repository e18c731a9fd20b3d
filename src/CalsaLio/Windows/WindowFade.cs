/*
 * Full-screen dimming image kept under the top window. WindowModel calls Refresh after every stack
 * change. Refresh moves the image below the newest window and tweens its alpha according to the
 * top window's fade mode. When no window is open, it fades the image out and then disables it. A
 * click on the image raises OnClick only if the top window has hideOnFadeClick set.
 */
using System.Linq;
using DG.Tweening;
using CalsaLio.Utils.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.Windows
{
    [RequireComponent(typeof(Image))]
    public class WindowFade : MonoBehaviour, IPointerClickHandler
    {
        public event UnityAction OnClick;

        [SerializeField]
        private float fadeDuration = 0.15f;
        [SerializeField, Range(0f, 1f)]
        private float fadeAmount = 0.5f;

        private Image image;

        private Image Image => image != null ? image : image = GetComponent<Image>();
        private bool hideOnClick;

        private void Awake()
        {
            Image.enabled = false;
        }

        public void Refresh(int windowsCount, Window topWindow)
        {
            // When the windows share this image's parent, index count-1 puts it just beneath the
            // newest window. With three windows it lands at index 2, below the third window.
            transform.SetSiblingIndex(Mathf.Max(windowsCount - 1, 0));
            // Killing a running fade stops an earlier fade-out's OnComplete from disabling the
            // image after a new window has appeared.
            if (DOTween.IsTweening(Image))
                Image.DOKill();

            if (windowsCount > 0)
            {
                Image.enabled = true;
                Image.DOFade(GetFadeAlpha(topWindow.fadeMode), fadeDuration).SetUpdate(true);
                Image.raycastTarget = topWindow.blockInput;
                hideOnClick = topWindow.hideOnFadeClick;
            }
            else
            {
                Image.DOFade(0f, fadeDuration)
                    .SetUpdate(true)
                    .OnComplete(() => { Image.enabled = false; });

                Image.raycastTarget = false;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (hideOnClick)
                OnClick.Dispatch();
        }

        private float GetFadeAlpha(WindowFadeMode fadeMode)
        {
            switch (fadeMode)
            {
                case WindowFadeMode.None:
                    return 0f;
                case WindowFadeMode.Fade:
                    return fadeAmount;
                case WindowFadeMode.Full:
                    return 1f;
                default:
                    return 0f;
            }
        }
    }
}
