/*
 * Applies the canvas graphic animation to a UI Image component.
 */
using UnityEngine.UI;

namespace PaperToss.Objects {
    public class CanvasUiImageAnimation : CanvasUiElementAnimation<Image> {}
}
