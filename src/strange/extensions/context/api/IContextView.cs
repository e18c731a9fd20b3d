/*
 * A context view is a view that also carries a settable context.
 */
using strange.extensions.mediation.api;

namespace strange.extensions.context.api
{
    public interface IContextView : IView
    {
        IContext context { get; set; }
    }
}
