/*
 * Fixed value strings for analytics parameters, grouped by topic in nested static classes. NULL is
 * the literal text NULL, not a null reference.
 */
namespace CalsaLio.Analytics
{
    public static class AnalyticsValue
    {
        public const string NULL = "NULL";

        public static class RedirectLinkType
        {
            public const string FACEBOOK_TTG = "facebook_ttg";
            public const string MORE_TTG = "more_ttg";
        }

        public static class GameState
        {
            public const string MENU = "menu";
            public const string PAUSE = "pause";

            public const string GAME_END = "game_end";
        }

        public static class LetterGameState
        {
            public const string LETTERS_TIMER = "letters_timer"; 
        }

        /// <summary>
        /// Offline and facebook match the AuthProvider strings. Online has no counterpart there,
        /// since AuthProvider uses anonymous instead.
        /// </summary>
        public static class IDType
        {
            public const string OFFLINE = "offline";
            public const string ONLINE = "online";
            public const string FACEBOOK = "facebook";
        }
    }
}
