/*
 * Navigation modes, Auto or Manual; Auto is the default zero.
 */
namespace UnityEngine.UI.Extensions
{
    public enum NavigationMode
    {
        Auto,
        Manual
    }
}
