/*
 * Keeps the stack of open windows, with the last shown on top, and keeps the shared WindowFade in
 * step with it. Init finds the scene's WindowCanvas and WindowFade, so it must run before any show
 * or hide. Showing reparents the window under the canvas, pushes it and starts its animation.
 * Hiding pops it, disables its input and destroys the GameObject once the hide animation's
 * duration has passed. Every stack change ends with RefreshFade.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Utils;
using CalsaLio.Utils.Extensions;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.Windows
{
    [UsedImplicitly]
    public class WindowModel : IWindowModel
    {
        public event UnityAction<Window> OnWindowShow;
        public event UnityAction<Window> OnWindowHide;

        Transform IWindowModel.WindowsParent => windowCanvas.WindowParent;
        public int WindowsCount => windows.Count;

        private WindowCanvas windowCanvas;
        private WindowFade windowFade;
        private readonly List<Window> windows = new List<Window>();

        public void Init()
        {
            Debug.Log("[Window] Initializing...");
            
            windowCanvas = Object.FindObjectOfType<WindowCanvas>();
            windowFade = Object.FindObjectOfType<WindowFade>();
            // Clicking the fade hides the top window; WindowFade raises the click only when that
            // window allows it.
            windowFade.OnClick += HideTopWindow;

            // Hide clears any tracked windows and puts the fade into its empty state.
            Hide();
        }

        public Window GetTop()
        {
            if (windows.Count > 0)
                return windows[windows.Count - 1];

            return null;
        }

        public void Show(Window window, float delay = 0f)
        {
            // Deactivating first keeps a delayed window invisible and inert until ShowNow
            // reactivates it.
            window.gameObject.SetActive(false);

            if (delay > 0f)
                CoroutineManager.StartCoroutine(ShowDelayed(window, delay));
            else
                ShowNow(window);
        }

        private IEnumerator ShowDelayed(Window window, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            ShowNow(window);
        }

        private void ShowNow(Window window)
        {
            // Unity's null check also catches a window that was destroyed while the delay was
            // running.
            if (window == null)
                return;

            window.OnWindowShow += () => OnWindowShow.Dispatch(window);
            window.OnWindowHide += () => OnWindowHide.Dispatch(window);

            window.gameObject.SetActive(true);

            var canvasGroup = window.CanvasGroup;
            if (canvasGroup != null)
            {
                canvasGroup.interactable = true;
                canvasGroup.blocksRaycasts = true;
            }

            // Appending makes this window the top, so GetTop and the fade follow it.
            windows.Add(window);

            window.transform.SetParent(windowCanvas.WindowParent, false);

            window.AnimateShow();
            RefreshFade();
        }

        public void HideTopWindow()
        {
            var topWindow = GetTop();

            if (topWindow != null)
            {
                Hide(topWindow);
            }
        }

        public void Hide(Window window)
        {
            // Remove returns false for a window that is not on the stack, so hiding the same
            // window twice does nothing.
            var removed = windows.Remove(window);

            if (removed)
            {
                var canvasGroup = window.GetComponent<CanvasGroup>();
                if (canvasGroup != null)
                {
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;
                }

                // AnimateHide returns the animation's length, for example 0.3 seconds for
                // DefaultWindowAnimation, and the GameObject is destroyed only after that
                // real-time wait.
                CoroutineManager.StartCoroutine(DestroyDelayed(window.gameObject, window.AnimateHide()));
                RefreshFade();
            }
        }

        private IEnumerator DestroyDelayed(GameObject window, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            Object.Destroy(window);
        }

        public void Hide<T>() where T : Window
        {
            // The ToList copy is needed because Hide removes windows from the list during the
            // loop. OfType also matches subclasses of T.
            var windowsToRemove = windows.OfType<T>().ToList();

            foreach (var window in windowsToRemove)
            {
                Hide(window);
            }
        }

        public void Hide()
        {
            foreach (var window in windows)
                CoroutineManager.StartCoroutine(DestroyDelayed(window.gameObject, window.AnimateHide()));

            // The list is cleared once after the loop rather than per window, because removing
            // items inside a foreach over the same list would throw.
            windows.Clear();
            RefreshFade();
        }

        private void RefreshFade()
        {
            windowFade.Refresh(windows.Count, GetTop());
        }
    }
}
