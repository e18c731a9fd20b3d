using strange.extensions.signal.impl;

namespace CalsaLio.Strange
{
    /// <summary>
    /// Dispatched after HMapContextBindingsSignal, once every module has added its bindings.
    /// </summary>
    public class HPostContextBindingsSignal : Signal
    {
    }
}
