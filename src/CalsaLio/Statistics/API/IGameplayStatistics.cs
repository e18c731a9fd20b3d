/*
 * Per-game statistics with a set-only end time and gameplay flag, a Reset, and soft-currency
 * recording.
 */
namespace CalsaLio.Statistics.API
{
    public interface IGameplayStatistics
    {
        int SoftCurrency { get; }
        float LastGameEndTime { set; }
        float LastGameDuration { get; }
        bool IsInGameplay { set; }

        void Reset();
        void TryRecordGameplaySoftCurrency(int value);
    }
}
