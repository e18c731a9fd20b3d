/*
 * Serializable soft-currency totals: the amount added and the amount spent.
 */
using System;

namespace CalsaLio.Statistics.Structs
{
    [Serializable]
    public struct SoftCurrencyBalance
    {
        public int added;
        public int spent;
    }
}
