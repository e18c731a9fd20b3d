/*
 * Outcome of a fullscreen ad: finished, skipped or failed.
 */
namespace CalsaLio.Ads.API.Data
{
    public enum AdResult
    {
        Finished,
        Skipped,
        Failed
    }
}
