/*
 * Kinds of redirect link; Undefined is zero, the default value.
 */
namespace CalsaLio.GameplayUI.RedirectLinks
{
    public enum RedirectLinkType
    {
        Undefined,
        FacebookEvbeTia,
        MoreEvbeTia
    }
}
