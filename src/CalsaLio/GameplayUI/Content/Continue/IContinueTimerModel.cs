/*
 * Contract for the continue countdown, with start, update and complete signals, and calls that
 * start, stop, continue, skip or reset it; TryStartTimer returns a bool.
 */
namespace CalsaLio.GameplayUI.Content.Continue
{
    public interface IContinueTimerModel
    {
        OnContinueStartSignal OnStart { get; }
        OnContinueUpdateSignal OnUpdate { get; }
        OnContinueCompleteSignal OnComplete { get; }

        void Init();

        bool IsOn { get; }
        bool TryStartTimer();
        void StopTimer();
        void Continue();
        void Skip();
        void Reset();
    }
}
