/*
 * Adds a tap sound to a button. On register it takes the Button from the injected View and adds
 * PlayTap to its click event; on remove it takes that same listener off again.
 */
using CalsaLio.Audio.API;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace CalsaLio.Strange.Audio
{
    /// <summary>
    /// Plays the tap sound when its view's button is clicked.
    /// </summary>
    public class HButtonSoundMediator : Mediator
    {
        [Inject]
        public View View { get; set; }
        [Inject]
        public IAudioPlayerModel AudioPlayer { get; set; }

        private Button button;

        public override void OnRegister()
        {
            button = View.GetComponent<Button>();
            button.onClick.AddListener(PlayTap);
        }

        public override void OnRemove()
        {
            button.onClick.RemoveListener(PlayTap);
        }

        private void PlayTap()
        {
            AudioPlayer.PlaySfx(SfxType.Tap);
        }
    }
}
