/*
 * Base component for windows shown through WindowModel. AnimateShow and AnimateHide create the
 * animation on first use and start it, then run the subclass hook, raise the matching event and
 * return the animation's length. WindowModel uses the hide length as its destroy delay. Subclasses
 * change the motion by overriding GetAnimation and react to showing or hiding through OnShow and
 * OnHide.
 */
using CalsaLio.Utils.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.Windows
{
    [RequireComponent(typeof(CanvasGroup))]
    public class Window : View
    {
        /// <summary>
        /// WindowFade reads these three fields from the top window. blockInput sets the fade's
        /// raycast target, fadeMode sets its alpha, and hideOnFadeClick decides whether clicking
        /// the fade hides this window.
        /// </summary>
        public bool blockInput = true;
        public WindowFadeMode fadeMode = WindowFadeMode.Fade;
        public bool hideOnFadeClick;

        public event UnityAction OnWindowShow;
        public event UnityAction OnWindowStart;
        public event UnityAction OnWindowHide;

        private IWindowAnimation animation;
        private CanvasGroup canvasGroup;
        private bool initialized;

        public CanvasGroup CanvasGroup => canvasGroup == null ? canvasGroup = GetComponent<CanvasGroup>() : canvasGroup;

        protected override void Start()
        {
            base.Start();
            
            OnWindowStart.Dispatch();
        }

        internal float AnimateShow()
        {
            TryInitialize();

            var delay = animation.Show();

            OnShow();
            OnWindowShow.Dispatch();

            return delay;
        }

        internal float AnimateHide()
        {
            TryInitialize();

            var delay = animation.Hide();

            OnHide();
            OnWindowHide.Dispatch();

            return delay;
        }

        protected virtual IWindowAnimation GetAnimation()
        {
            return new DefaultWindowAnimation(GetComponent<RectTransform>(), CanvasGroup);
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnHide()
        {
        }

        private void TryInitialize()
        {
            if (initialized)
                return;

            animation = GetAnimation();
            initialized = true;
        }
    }
}
