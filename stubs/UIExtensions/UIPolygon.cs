// Stand-in for the UI Extensions package (UnityEngine.UI.Extensions): a polygon graphic, drawn in its colour.
namespace UnityEngine.UI.Extensions
{
    public class UIPolygon : MaskableGraphic
    {
    }
}
