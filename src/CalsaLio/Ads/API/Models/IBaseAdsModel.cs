/*
 * Members shared by the fullscreen and banner models: a consent setter and a callback reset.
 */
using UnityEngine.Events;

namespace CalsaLio.Ads.API.Models
{
    public interface IBaseAdsModel
    {
        void SetConsent(bool consent);
        void ResetCallbacks();
    }
}
