using strange.extensions.signal.impl;

namespace CalsaLio.Strange
{
    /// <summary>
    /// Dispatched first when an HContext launches; modules bind their commands to it.
    /// </summary>
    public class HMapContextBindingsSignal : Signal
    {
    }
}
