namespace CalsaLio.Ads.API.Data
{
    /// <summary>
    /// Default is invalid. Restart is pinned to 5, so value 4 is unused and the members after
    /// Restart continue from 6.
    /// </summary>
    public enum AdPlacement
    {
        /// <summary> Invalid, do not use </summary>
        Default,

        /// <summary> Normally used for adding continue feature</summary>
        Continue,

        /// <summary> Currency doubling after Level Completion </summary>
        Currency,

        /// <summary> Use this enum value when other value aren't specific enough and you don't have time for extra AdsEvents</summary>
        Custom,

        /// <summary> Restart button in Levels and Survival Mode </summary>
        Restart = 5,

        /// <summary> Banner Ads could use this AdPlacement value </summary>
        Banner,

        /// <summary> Getting free letter in Word Games (Word Reveal, Riddle Me This, Letters Timer etc.) </summary>
        FreeLetter,

        /// <summary> Speeding up the timer in Letters Timer Mode in Word Games (Word Reveal, Riddle Me This, Letters Timer etc.) </summary>
        SpeedUpWordTimer,
    }
}
