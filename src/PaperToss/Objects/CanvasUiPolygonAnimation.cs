/*
 * Applies the canvas graphic animation to a UIPolygon graphic.
 */
using UnityEngine.UI.Extensions;

namespace PaperToss.Objects {
    public class
        CanvasUiPolygonAnimation : CanvasUiElementAnimation<UIPolygon> {
    }
}
