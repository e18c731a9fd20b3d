/*
 * Sorting layer name constants: background, default, ball, active and overlay. Each must match a
 * layer defined in the project.
 */
namespace PaperToss.Consts
{
    public static class SortingLayers
    {
        public const string BACKGROUND = "BG";
        public const string DEFAULT = "Default";
        public const string BALL = "Ball";
        public const string ACTIVE = "Active";
        public const string OVERLAY = "Overlay";
        
    }
}
