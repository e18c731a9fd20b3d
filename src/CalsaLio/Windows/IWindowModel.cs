/*
 * Abstraction of the window stack. It exposes the parent transform and the count of open windows,
 * events raised as a window animates in or out, and operations to show windows, hide them and get
 * the top one.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.Windows
{
    public interface IWindowModel
    {
        Transform WindowsParent { get; }
        int WindowsCount { get; }

        event UnityAction<Window> OnWindowShow;
        event UnityAction<Window> OnWindowHide;

        void Init();
        Window GetTop();
        void Show(Window window, float delay = 0f);
        void HideTopWindow();
        void Hide(Window window);
        void Hide<T>() where T : Window;
        void Hide();
    }
}
