/*
 * Stores purchased product info and reports whether every restorable purchase has been applied.
 */
using CalsaLio.Purchases.Implementation;

namespace CalsaLio.Purchases.API
{
    public interface IRestorablePurchasesStateModel
    {
        void SavePurchase(ProductInfo productInfo);

        bool AreAllRestorablesApplied();
    }
}
