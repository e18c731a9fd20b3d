using UnityEngine;

namespace CalsaLio.Windows
{
    /// <summary>
    /// Window stack: Hide(Window) closes one window and Hide() closes all of them.
    /// </summary>
    public interface IWindowModel
    {
        Transform WindowsParent { get; }
        int WindowsCount { get; }

        void Init();
        Window GetTop();
        void Show(Window window, float delay = 0f);
        void HideTopWindow();
        void Hide(Window window);
        void Hide();
    }
}
