/*
 * Window fade options: None, Fade or Full; None is the default zero.
 */
namespace CalsaLio.Windows
{
    public enum WindowFadeMode
    {
        None, Fade, Full
    }
}
