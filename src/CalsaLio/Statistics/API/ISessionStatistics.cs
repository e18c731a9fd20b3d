/*
 * Session counters for games, deaths/levels and stage, with read-only ad statistics split by
 * death/level count and by time.
 */
using CalsaLio.Statistics.Implementation;

namespace CalsaLio.Statistics.API
{
    public interface ISessionStatistics
    {
        int GamesPlayed { get; set; }
        int DeathsAndLevelsCount { get; set; }

        AdsDeathsAndLevelsStatistics AdsDeathsAndLevelsStatistics { get; }
        AdsTimeStatistics AdsTimeStatistics { get; }
        int CurrentStage { get; set; }
    }
}
