using CalsaLio.API;

namespace CalsaLio.Analytics
{
    /// <summary>
    /// Responsible for Analytics events logging. Log to multiple services at the same time, implementation is hidden from the client.
    /// </summary>
    public interface IAnalyticsService
    {
        /// <summary>
        /// Logs event based on the specified params. For example, it handles Ad_Shown event for you with appropriate params.
        /// </summary>
        void LogEvent(AnalyticsEvent e, AnalyticsServiceType includedServices = AnalyticsServiceType.Everything);

        /// <summary>
        /// Logs monetization event based on the specified params.
        /// </summary>
        void LogMonetizationEvent(MonetizationAnalyticsEvent e, AnalyticsServiceType includedServices = AnalyticsServiceType.Everything);
    }
}
