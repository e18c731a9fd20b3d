/*
 * Color channels R, G, B and A, plus hue, saturation and value components.
 */
namespace UnityEngine.UI.Extensions.ColorPicker
{
    public enum ColorValues
    {
        R,
        G, 
        B,
        A,
        Hue,
        Saturation,
        Value
    }
}
