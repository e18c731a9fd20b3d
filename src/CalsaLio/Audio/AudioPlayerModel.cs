/*
 * Plays the SDK's sound effects and music on two AudioSources, which the first play call creates
 * together on one new "[AudioPlayer]" object. Effects use PlayOneShot, so overlapping clips share
 * the effects source. Music replaces the clip on a looping source and restarts it.
 */
using CalsaLio.Audio.API;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Audio
{
    /// <summary>
    /// Plays the SDK's sounds on sources of its own; an SfxType plays the clip at Resources
    /// "Sfx/&lt;SfxType&gt;".
    /// </summary>
    [UsedImplicitly]
    public class AudioPlayerModel : IAudioPlayerModel
    {
        private const string SFX_FOLDER = "Sfx/";

        private AudioSource sfxSource;
        private AudioSource musicSource;

        public AudioSource PlaySfx(AudioClip clip)
        {
            CreateSources();
            sfxSource.PlayOneShot(clip);
            return sfxSource;
        }

        public AudioSource PlaySfx(SfxType sfxType)
        {
            // The path comes from the enum value's name, so SfxType.Tap loads "Sfx/Tap".
            return PlaySfx(Resources.Load<AudioClip>(SFX_FOLDER + sfxType));
        }

        public AudioSource PlayMusic(AudioClip clip)
        {
            CreateSources();
            musicSource.clip = clip;
            musicSource.Play();
            return musicSource;
        }

        private void CreateSources()
        {
            // Both sources are created together, so checking one of them covers both.
            if (sfxSource != null)
                return;

            var audioObject = new GameObject("[AudioPlayer]");
            sfxSource = audioObject.AddComponent<AudioSource>();
            musicSource = audioObject.AddComponent<AudioSource>();
            musicSource.loop = true;
        }
    }
}
