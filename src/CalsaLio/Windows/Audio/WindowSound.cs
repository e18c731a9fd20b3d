using strange.extensions.mediation.impl;

namespace CalsaLio.Windows.Audio
{
    /// <summary>
    /// Gives the window it sits in the open and close sounds, played by its mediator.
    /// </summary>
    public class WindowSound : View
    {
    }
}
