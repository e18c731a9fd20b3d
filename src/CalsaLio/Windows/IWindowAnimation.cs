/*
 * Contract for show and hide animations. Each method starts its animation and returns its length
 * in seconds; WindowModel waits that long after a hide before destroying the window.
 */
namespace CalsaLio.Windows
{
    public interface IWindowAnimation
    {
        float Show();
        float Hide();
    }
}
