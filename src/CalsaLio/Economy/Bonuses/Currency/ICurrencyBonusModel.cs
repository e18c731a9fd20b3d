/*
 * Contract for a collectable currency bonus that exposes readiness, the configured and collectable
 * amounts, Init, RefreshStatus and Collect, plus collect and status signals.
 */
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.Currency
{
    public interface ICurrencyBonusModel
    {
        CollectCurrencyBonusSignal OnCollect { get; }
        OnCurrencyBonusStatusSignal OnStatusChanged { get; }

        bool IsReady { get; }
        int ConfigAmount { get; }
        int AmountToCollect { get; }

        void Init();

        void RefreshStatus();
        void Collect();
    }
}
