/*
 * Maps customization IDs to store product IDs and back, and checks whether an item is paid.
 */
using CalsaLio.API;

namespace CalsaLio.Economy.PaidItems.API
{
    public interface IPaidItemsModel
    {
        bool IsPaidItem(CustomizationID id);
        string GetProductId(CustomizationID id);

        CustomizationID GetCustomizationId(string productId);
    }
}
