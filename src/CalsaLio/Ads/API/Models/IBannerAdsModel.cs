/*
 * Banner control: create or destroy it, and read whether it shows and its last height.
 */
using UnityEngine.Events;

namespace CalsaLio.Ads.API.Models
{
    public interface IBannerAdsModel : IBaseAdsModel
    {
        bool IsBannerShown { get; }
        float LastShownBannerHeight { get; }

        void CreateBanner();
        void DestroyBanner();
    }
}
