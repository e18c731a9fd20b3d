/*
 * Identifiers for gameplay UI elements. Empty comes first, so a default-initialized field equals
 * Empty.
 */
namespace CalsaLio.GameplayUI.Config
{
    public enum GameplayUIElements
    {
        Empty,
        PauseButton,
        SettingsButton,
        LeaderboardsButton,
        MoreGamesButton,
        Score,
        BestScore,
        CurrencyAmount,
        CustomizationButton,
        LetterQuestButton,
        ChallengesButton,
        ResumeButton,
        RestartButton,
        RemoveAdsButton,
        Fade
    }
}
