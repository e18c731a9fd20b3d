/*
 * Applies remote values onto a config object, with a settable OnChanged callback.
 */
using UnityEngine.Events;

namespace CalsaLio.Config
{
    public interface IRemoteConfigService
    {
        UnityAction OnChanged { get; set; }

        void Init();
        void TryApplyRemote(AbstractConfig config);
    }
}
