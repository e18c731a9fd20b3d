/*
 * Keys for dev-tool values; SoftCurrencyValue is the only one.
 */
namespace CalsaLio.Development.API
{
    public enum DevKeys
    {
        SoftCurrencyValue,
    }
}
