/*
 * Key strings for analytics event parameters, gathered in one class; each value is the lowercase
 * key text.
 */
namespace CalsaLio.Analytics
{
    public static class AnalyticsParam
    {
        public const string SKU = "sku";
        public const string ID = "id";
        public const string ID_TYPE = "id_type";
        public const string SESSIONS = "sessions";
        public const string AVATAR_ID = "avatar_id";
        public const string NICKNAME = "nickname";
        /// <summary>
        /// Same text as AnalyticsValue.IDType.ONLINE, which lives in the value constants rather
        /// than the key constants.
        /// </summary>
        public const string ONLINE = "online";
        public const string CHIPS = "chips";
        public const string BEST_SCORE = "best_score";
        public const string TAPS = "taps";
        public const string GAMES = "games";
        public const string CHIPS_ADDED = "chips_added";
        public const string CHIPS_SPENT = "chips_spent";
        public const string GIFTS_CLAIMED = "gifts_claimed";
        public const string ADS_STATUS = "ads_status";
        public const string LEVEL = "level";
        public const string STAGE = "stage";
        public const string CHALLENGE_ID = "challenge_id";
        public const string CHALLENGE_N = "challenge_n";
        public const string DISPLAY_REWARDS = "display_rewards";
        /// <summary>
        /// Written as axgroup, with no underscore, unlike the other multi-word keys here.
        /// </summary>
        public const string AX_GROUP = "axgroup";
    }
}
