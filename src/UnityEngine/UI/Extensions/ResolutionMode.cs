/*
 * Resolution modes: None, per segment or per line; None is the default.
 */
namespace UnityEngine.UI.Extensions
{
    public enum ResolutionMode
    {
        None,
        PerSegment,
        PerLine,
    }
}
