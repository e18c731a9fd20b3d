/*
 * Purchase status of a product, from available to purchase through already purchased.
 */
namespace CalsaLio.Purchases.API
{
    public enum PurchaseState
    {
        AvailableToPurchase,
        NotAvailableToPurchase,
        NotEnabled,
        Purchased
    }
}
