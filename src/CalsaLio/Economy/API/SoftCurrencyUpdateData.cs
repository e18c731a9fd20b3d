/*
 * Pair of ints for a soft currency update: amount and delta.
 */
namespace CalsaLio.Economy.API
{
    public struct SoftCurrencyUpdateData
    {
        public int amount;
        public int delta;
    }
}
