/*
 * Names of the stage logic variants: Continuous or XFromYAttempts.
 */
namespace PaperToss.Consts
{
    public enum StageLogicName
    {
        Continuous,
        XFromYAttempts
    }
}
