/*
 * Configures a cross-promo implementation from a CrossPromoConfig.
 */
using CalsaLio.GameplayUI.Content.CrossPromo.API;

namespace CalsaLio.GameplayUI.Content.CrossPromo.Implementation
{
    public interface ICrossPromoSetup
    {
        void Setup(CrossPromoConfig config);
    }
}
