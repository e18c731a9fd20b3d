/*
 * Name constants for the basket pieces, wind widgets, retries UI, and the active and background
 * object groups. Because they are consts, their values are copied into calling assemblies at
 * compile time, so a rename needs those assemblies rebuilt.
 */
namespace PaperToss.Consts
{
    public static class Prefabs
    {
        public const string BASKET_BACK = "BasketBack";
        public const string BASKET_TARGET = "BasketTarget";
        public const string BASKET_SHADOW = "BasketShadow";
        
        public const string WIND_ARROW = "WindArrow";
        public const string WIND_UI = "WindUi";
        public const string WIND_SLIDER = "WindSlider";
        
        public const string RETRIES_UI_ROOT = "RetriesUiRoot";
        public const string CROSSED_LINES_UI = "CrossedLines";
        
        public const string ACTIVE_OBJECTS = "ActiveObjects";
        public const string BG_OBJECTS = "BgObjects";
    }
}
