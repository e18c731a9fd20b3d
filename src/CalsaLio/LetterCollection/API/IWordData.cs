/*
 * Word state for the letter quest: the current word and collected letters, timers, loading
 * progress, and the claim and timer-boost options.
 */
namespace CalsaLio.LetterCollection.API
{
    public interface IWordData
    {
        int TimeUntil { get; }
        float LoadingProgress { get; }
        string CurrentWord { get; }
        bool IsClaimAvailable { get; }
        bool IsTimerBoostEnabled { get; }
        string CollectedString { get; set; }
        int TimerBoostCount { get; }
        bool IsWordActive { get; }

        void SkipWordTime();
        bool TryClaimWord();
        void Refresh();
    }
}
