/*
 * Ends the game with an optional reason, and holds a death reason and a death count.
 */
namespace CalsaLio.Core.Models
{
    public interface IGameEndModel
    {
        string DeathReason { set; get; }

        int DeathsDuringGameplayCount { set; get; }

        void TryEndGame(string reason = null);
    }
}
