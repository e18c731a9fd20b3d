/*
 * Strategy for collecting a bonus, given its data and the economy model.
 */
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Strategies
{
    public interface ICollectBonus
    {
        void Collect(IBonusData bonusData, IEconomyModel economy);
    }
}
