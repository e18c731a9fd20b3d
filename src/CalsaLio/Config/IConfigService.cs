/*
 * Typed config lookup, with an optional config id, plus a reset and a change signal.
 */
namespace CalsaLio.Config
{
    public interface IConfigService
    {
        OnConfigChangeSignal OnChanged { get; }

        void Init();

        T GetConfig<T>() where T : AbstractConfig;
        T GetConfig<T>(string configID) where T : AbstractConfig;
        void ResetConfigs();
    }
}
