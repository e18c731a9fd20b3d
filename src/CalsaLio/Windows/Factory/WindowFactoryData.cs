/*
 * Handle returned by WindowFactory. It exposes the new window cast to T and shows it through the
 * window model, optionally after a delay. A missing or destroyed window is skipped.
 */
namespace CalsaLio.Windows.Factory
{
    public class WindowFactoryData<T> where T : Window
    {
        public T Instance => (T) window;

        private readonly Window window;
        private readonly IWindowModel windowModel;

        public WindowFactoryData(Window window, IWindowModel windowModel)
        {
            this.window = window;
            this.windowModel = windowModel;
        }

        public void Show(float delay = 0f)
        {
            if (window != null)
                windowModel.Show(window, delay);
        }
    }
}
