/*
 * Contract for the global ad on/off switch and the checks for each placement. Init receives the
 * fullscreen and banner models, and adsStatusChangedEvent carries a bool status.
 */
using CalsaLio.Ads.API.Data;
using UnityEngine.Events;

namespace CalsaLio.Ads.API.Models
{
    public interface IAdsEnabledModel
    {
        bool AreAdsEnabled { get; }

        bool ShouldShowRewardedPlacement(AdPlacement placement);
        void Init(IFullscreenAdsModel fullscreenAdsModel, IBannerAdsModel bannerAdsModel);
        void EnableAds(bool isEnabled);
        bool IsAdEnabled(AdPlacement placement);
            
        event UnityAction<bool> adsStatusChangedEvent;
    }
}
