/*
 * Letter state: free letters, a timer, an index and a gameplay count, with checks for getting or
 * collecting a letter, and Refresh.
 */
using System;

namespace CalsaLio.LetterCollection.API
{
    public interface ILetterData
    {
        bool IsFreeLetterAvailable { get; }
        int FreeLettersCount { get; set; }
        int TimeUntil { get; set; }
        int Index { get; set; }
        int LettersCountDuringGameplay { get; set; }

        bool IsGetAvailable(bool force);
        bool IsCollectionAvailable(char letter);
        void Refresh();
    }
}
