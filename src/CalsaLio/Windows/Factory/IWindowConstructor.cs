/*
 * Constructs a window; T is contravariant, so a constructor written for Window also serves any
 * subclass.
 */
namespace CalsaLio.Windows.Factory
{
    public interface IWindowConstructor<in T> where T : Window
    {
        void Construct(T window);
    }
}
