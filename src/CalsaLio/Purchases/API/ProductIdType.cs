/*
 * Product kinds: Custom, RemoveAds or PaidItem; Custom is zero, the default.
 */
namespace CalsaLio.Purchases.API
{
    public enum ProductIdType
    {
        Custom,
        RemoveAds,
        PaidItem
    }
}
