/*
 * Describes one retention bonus: its ID, seconds to claim, amount, collecting strategy, and an
 * icon looked up through the economy.
 */
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus.Data
{
    using CalsaLio.Economy.Bonuses.RetentionBonus.Strategies;
    
    public interface IBonusData
    {
        string ID { get; }
        int SecondsToClaim { get; }
        int Amount { get; }
        ICollectBonus CollectingStrategy { get; }

        Sprite GetIcon(IEconomyModel economy);
    }
}
