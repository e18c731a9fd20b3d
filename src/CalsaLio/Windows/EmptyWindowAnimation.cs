/*
 * Animation with no motion: both methods return zero, so a hidden window waits no timed delay
 * before it is destroyed.
 */
namespace CalsaLio.Windows
{
    public class EmptyWindowAnimation : IWindowAnimation
    {
        public float Show() => 0f;

        public float Hide() => 0f;
    }
}
