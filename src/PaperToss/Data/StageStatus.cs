/*
 * Stage lifecycle status: Idle, Playing, Losed or Win; Idle is the default.
 */
namespace PaperToss.Data
{
    public enum StageStatus
    {
        Idle, Playing, Losed, Win
    }
}
