/*
 * Ties a window's show and hide events to the injected audio player: registration finds the
 * enclosing Window and subscribes, and removal unsubscribes from that same stored window.
 */
using CalsaLio.Audio.API;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;

namespace CalsaLio.Windows.Audio
{
    /// <summary>
    /// Plays OpenWindow when its window shows and CloseWindow when it hides.
    /// </summary>
    public class WindowSoundMediator : Mediator
    {
        [Inject]
        public WindowSound View { get; set; }
        [Inject]
        public IAudioPlayerModel AudioPlayer { get; set; }

        private Window window;

        public override void OnRegister()
        {
            // GetComponentInParent searches the view's own object first, then its ancestors; the
            // result is kept so OnRemove detaches from the very window it subscribed to.
            window = View.GetComponentInParent<Window>();
            window.OnWindowShow += PlayOpen;
            window.OnWindowHide += PlayClose;
        }

        public override void OnRemove()
        {
            window.OnWindowShow -= PlayOpen;
            window.OnWindowHide -= PlayClose;
        }

        private void PlayOpen()
        {
            AudioPlayer.PlaySfx(SfxType.OpenWindow);
        }

        private void PlayClose()
        {
            AudioPlayer.PlaySfx(SfxType.CloseWindow);
        }
    }
}
