/*
 * Soft currency and customization store. It exposes a settable currency amount with two icons, and
 * signals for currency changes and for item unlock, activation and unlock failure. It also has
 * calls to unlock, activate, look up and check the affordability of items by CustomizationID.
 * Active items are read per category string.
 */
using CalsaLio.API;
using CalsaLio.Economy.Currency;
using CalsaLio.Economy.Customization;
using UnityEngine;

namespace CalsaLio.Economy
{
    public interface IEconomyModel
    {
        OnSoftCurrencySignal OnSoftCurrency { get; }
        OnCustomizationUnlockedSignal OnCustomizationUnlocked { get; }
        OnCustomizationActivatedSignal OnCustomizationActivated { get; }
        OnCustomizationUnlockFailedSignal OnCustomizationUnlockFailed { get; }

        int SoftCurrency { set; get; }
        Sprite SoftCurrencyIcon { get; }
        Sprite SoftCurrencyHighResIcon { get; }

        void Init();

        void UnlockFreeItems();
        bool HasCustomizationItems();
        bool TrySetActiveCustomizationItem(CustomizationID id);
        string GetActiveCustomizationItemID(string category);
        void UnlockCustomizationItem(CustomizationID id);
        bool IsCustomizationItemUnlocked(CustomizationID id);
        bool CanBuyAnyItem();
        CustomizationItemData GetCustomizationItem(CustomizationID id);
        Sprite GetCustomizationIcon(CustomizationID id);
    }
}
