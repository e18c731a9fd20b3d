/*
 * Letter quest built on word and letter state. Getting a letter takes an optional force flag,
 * collecting one can skip the gameplay count, and a letter object can be obtained under an
 * optional parent Transform.
 */
using UnityEngine;

namespace CalsaLio.LetterCollection.API
{
    public interface ILetterQuestModel
    {
        bool IsEnabled { get; }

        IWordData WordData { get; }
        ILetterData LetterData { get; }
        
        bool WasActivated { get; }

        void Init();
        bool TryGetLetter(out char letter, bool force = false);
        void CollectLetter(char letter, bool ignoreGameplayCount = false);
        void ClaimWord();
        bool TryGetLetterGameObject(out GameObject letterGameObject, Transform parent = null);
    }
}
