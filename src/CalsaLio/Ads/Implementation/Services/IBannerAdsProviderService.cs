/*
 * Banner backend for an ad network: creates or destroys a banner for a placement, and raises
 * events on show (with the banner height), on click and on hide.
 */
using CalsaLio.Ads.API.Data;
using UnityEngine.Events;

namespace CalsaLio.Ads.Implementation.Services
{
    public interface IBannerAdsProviderService : IAdsProviderService
    {
        event UnityAction<float /* last shown banner height */> OnBannerShow;
        event UnityAction OnBannerClick;
        event UnityAction OnBannerHide;

        void CreateBanner(AdPlacement placement);
        void DestroyBanner(AdPlacement placement);
    }
}
