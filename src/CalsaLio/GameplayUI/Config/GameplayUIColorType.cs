/*
 * Keys for the colors applied to gameplay UI parts. Each member has an explicit number, so its
 * integer value stays as written wherever it sits in the list; Custom is 13.
 */
namespace CalsaLio.GameplayUI.Config
{
    public enum GameplayUIColorType
    {
        MainColor = 0,
        ResumeButton = 1,
        ContinueBackground = 2,
        ContinueOutline = 3,
        TopBar = 4,
        SkipContinueButtonBackground = 5,
        CustomizationButtonBackground = 6,
        CustomizationButtonContent = 7,
        RetentionTimer = 8,
        LettersButtonBackground = 9,
        LettersButtonContent = 10,
        ChallengesButtonBackground = 11,
        ChallengesButtonContent = 12,
        Custom = 13
    }
}
