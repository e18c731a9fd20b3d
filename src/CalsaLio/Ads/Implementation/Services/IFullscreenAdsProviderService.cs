/*
 * Fullscreen backend for an ad network: checks readiness and tries to show an ad for a placement,
 * with events for completion (AdResultData) and clicks (AdShowData).
 */
using CalsaLio.Ads.API.Data;
using UnityEngine.Events;

namespace CalsaLio.Ads.Implementation.Services
{
    public interface IFullscreenAdsProviderService : IAdsProviderService
    {
        event UnityAction<AdResultData> OnAdComplete;
        event UnityAction<AdShowData> OnAdClick;

        bool IsAdReady(AdPlacement placement);
        bool TryShowAd(AdPlacement placement);
    }
}
