/*
 * Base contract for an ad network backend: an id string and a consent setter.
 */
using UnityEngine.Events;

namespace CalsaLio.Ads.Implementation.Services
{
    public interface IAdsProviderService
    {
        string ProviderID { get; }

        void SetConsent(bool consent);
    }
}
