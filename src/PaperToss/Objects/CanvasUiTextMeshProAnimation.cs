/*
 * Applies the canvas graphic animation to TextMeshPro UI text.
 */
using TMPro;

namespace PaperToss.Objects {
    public class
        CanvasUiTextMeshProAnimation : CanvasUiElementAnimation<
            TextMeshProUGUI> {
    }
}
