/*
 * Lifetime counters for games, sessions, taps, ads and level; taps are a uint, so they can never
 * be negative.
 */
using CalsaLio.Statistics.Implementation;

namespace CalsaLio.Statistics.API
{
    public interface ILifetimeStatistics
    {
        int GamesPlayed { get; set; }
        int SessionsCount { get; set; }
        uint TapsCount { get; set; }
        int AdsDisplayedCount { get; set; }
        int CurrentLevel { get; set; }
    }
}
