/*
 * Bonus item for letters that reports whether any reward is available and gives its current icon.
 */
using CalsaLio.Economy.Bonuses.Api;
using UnityEngine;

namespace CalsaLio.LetterCollection.API
{
    public interface ILettersBonusModel : IBonusItemModel
    {
        bool IsAnyRewardAvailable { get; }

        Sprite GetCurrentIcon();
        void Refresh();
    }
}
