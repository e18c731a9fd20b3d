using CalsaLio.Utils;
using UnityEngine;

namespace PaperToss.Gameplay
{
    /// <summary>
    /// Plays the game's sounds and music from their Resources paths: one source loops the music,
    /// another plays each sound once over it.
    /// </summary>
    [DisallowMultipleComponent]
    public class AudioController : HSingleton<AudioController>
    {
        private AudioSource musicSource;
        private AudioSource soundSource;

        private void Awake()
        {
            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.loop = true;
            soundSource = gameObject.AddComponent<AudioSource>();
        }

        public void PlaySound(string path)
        {
            soundSource.PlayOneShot(Resources.Load<AudioClip>(path));
        }

        /// <summary>
        /// Replaces the music playing before.
        /// </summary>
        public void SetMusic(string path, float volume)
        {
            musicSource.clip = Resources.Load<AudioClip>(path);
            musicSource.volume = volume;
            musicSource.Play();
        }
    }
}
