/*
 * Flags that pick which analytics backends get an event; Everything (-1) sets every bit.
 */
using System;

namespace CalsaLio.API
{
    [Flags]
    public enum AnalyticsServiceType
    {
        Everything = -1,
        HBI = 1,
        AppsFlyer = 2,
        Firebase = 4,
    }
}
