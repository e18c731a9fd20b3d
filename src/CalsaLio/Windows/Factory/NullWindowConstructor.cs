/*
 * Constructor that leaves the window untouched; the factory uses it when the caller supplies no
 * setup.
 */
namespace CalsaLio.Windows.Factory
{
    public class NullWindowConstructor<T> : IWindowConstructor<T> where T : Window
    {
        public void Construct(T window)
        {
        }
    }
}
