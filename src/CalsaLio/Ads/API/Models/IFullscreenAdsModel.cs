/*
 * Fullscreen ad model: checks readiness and tries to show an ad for a placement, and exposes an
 * OnAdComplete signal and a provider id.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Signals;
using UnityEngine.Events;

namespace CalsaLio.Ads.API.Models
{
    public interface IFullscreenAdsModel : IBaseAdsModel
    {
        OnAdCompleteSignal OnAdComplete { get; }
        
        bool IsAdReady(AdPlacement placement);
        bool TryShowAd(AdPlacement placement);
        string GetProviderId();
    }
}
