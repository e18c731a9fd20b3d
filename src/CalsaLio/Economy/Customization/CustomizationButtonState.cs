/*
 * Display states for a customization button, from selected and owned to purchasable.
 */
namespace CalsaLio.Economy.Customization
{
    public enum CustomizationButtonState
    {
        Selected,
        Owned,
        RetentionBonus,
        LetterQuest,
        Blocked,
        ToBuyForSoftCurrency,
        ToBuyForRealCurrency
    }
}
