/*
 * Adds a countdown to a bonus item: timer and bonus-change signals, SecondsToCollect, and a
 * Refresh that can keep progress.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus;

namespace CalsaLio.Economy.Bonuses.Api
{
    public interface IRetentionBonusModel : IBonusItemModel
    {
        RetentionBonusTimerUpdateSignal OnTimerUpdate { get; }
        RetentionBonusChangedSignal OnChangeBonus { get; }

        int SecondsToCollect { get; }

        void Refresh(bool keepProgress = false);
    }
}
