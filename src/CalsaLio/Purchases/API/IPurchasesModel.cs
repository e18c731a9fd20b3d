/*
 * In-app purchase contract. A product can be named either by ProductIdType or by its raw ID
 * string, and each form has its own overload for buying, checking availability and getting a
 * localized price. OnPurchasesInitialized and IsInitialized report initialization, and
 * RestorePurchases restores earlier purchases.
 */
using System;
using UnityEngine.Events;

namespace CalsaLio.Purchases.API
{
    public interface IPurchasesModel
    {
        event UnityAction OnPurchasesInitialized;

        bool IsInitialized{ get; }

        void Init();

        void BuyProduct(ProductIdType productIdType);
        void BuyProduct(String productId);
        bool IsProductAvailable(ProductIdType productIdType);
        bool IsProductAvailable(string productId);
        string GetLocalizedPrice(ProductIdType productIdType, bool isoFormat);
        string GetLocalizedPrice(string productId, bool isoFormat);
        void RestorePurchases();
    }
}
