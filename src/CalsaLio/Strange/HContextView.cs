using System;
using strange.extensions.context.impl;

namespace CalsaLio.Strange
{
    /// <summary>
    /// Creates its context T and starts it on Awake.
    /// </summary>
    public class HContextView<T> : ContextView where T : HContext
    {
        private void Awake()
        {
            context = (T) Activator.CreateInstance(typeof(T), new object[] {this});
            context.Start();
        }
    }
}
