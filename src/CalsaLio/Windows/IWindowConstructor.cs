/*
 * Contravariant hook that configures a freshly instantiated window of type T before WindowFactory
 * returns it.
 */
namespace CalsaLio.Windows
{
    public interface IWindowConstructor<in T> where T : Window
    {
        void Construct(T window);
    }
}
