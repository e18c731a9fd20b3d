/*
 * Current and best score, each with a change signal. BestScore has no setter, and
 * TryUpdateBestScore returns a bool.
 */
namespace CalsaLio.Score
{
    public interface IScoreModel
    {
        public int CurrentScore { get; set; }
        public int BestScore { get; }

        OnCurrentScoreChangeSignal OnCurrentScoreChange { get; }
        OnBestScoreChangeSignal OnBestScoreChange { get; }

        public bool TryUpdateBestScore();
    }
}
