/*
 * Sprite slots in the gameplay UI: the customization icon or the retention bonus icon.
 */
namespace CalsaLio.GameplayUI.Config
{
    public enum GameplayUISpriteType
    {
        CustomizationIcon,
        RetentionBonusIcon
    }
}
