/*
 * Supplies a user id string for analytics.
 */
namespace CalsaLio.Analytics
{
    public interface IAnalyticsUserID
    {
        string UserId { get; }
    }
}
