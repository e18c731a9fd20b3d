/*
 * Per-attempt states: Empty, Success, Failure or Required; Empty is the default.
 */
namespace PaperToss.Consts
{
    public enum AttemptState
    {
        Empty,
        Success,
        Failure,
        Required
    }
}
