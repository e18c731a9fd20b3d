/*
 * Bit flags, one per rewarded placement, so several can be combined in one mask.
 */
namespace CalsaLio.Ads.API.Data
{
    [System.Flags]
    public enum RewardedAdsMask
    {
        Currency = 1 << 0,
        Continue = 1 << 1,
        Custom = 1 << 2,
        FreeLetter = 1 << 3,
        SpeedUpWordTimer = 1 << 4,
    }
}
