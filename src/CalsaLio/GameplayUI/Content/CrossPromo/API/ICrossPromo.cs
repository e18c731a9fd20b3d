/*
 * Cross-promo source with a load event, a readiness check, game data and a way to mark a game
 * watched.
 */
using UnityEngine.Events;

namespace CalsaLio.GameplayUI.Content.CrossPromo.API
{
    public interface ICrossPromo
    {
        event UnityAction<CrossPromoGame> OnLoaded;

        bool IsReady();

        CrossPromoGame GameData { get; }
        void SetWatched();
    }
}
