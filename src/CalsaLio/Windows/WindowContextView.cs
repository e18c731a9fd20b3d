/*
 * Declares the context view for WindowContext by closing the generic HContextView over it; it adds
 * no members.
 */
using CalsaLio.Windows.Context;
using CalsaLio.Strange;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;

namespace CalsaLio.Windows
{
    public class WindowContextView : HContextView<WindowContext>
    {

    }
}
