/*
 * On/off switches for sfx and music; the save flag defaults to true, and Init comes with them.
 */
namespace CalsaLio.Audio.API
{
    public interface IAudioSettingsModel
    {
        void Init();
        void SwitchSfx(bool mode, bool save = true);
        void SwitchMusic(bool mode, bool save = true);

        bool SfxEnabled { get; }
        bool MusicEnabled { get; }
    }
}
