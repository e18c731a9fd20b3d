/*
 * Economy statistics: the count of retention bonuses claimed and the soft-currency added/spent
 * balance.
 */
using CalsaLio.Statistics.Structs;

namespace CalsaLio.Statistics.API
{
    public interface IEconomyStatistics
    {
        int RetentionBonusesClaimed { get; set; }

        SoftCurrencyBalance SoftCurrencyBalance { get; }

        void Init();
    }
}
