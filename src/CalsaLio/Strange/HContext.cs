using CalsaLio.Audio;
using CalsaLio.Audio.API;
using strange.extensions.context.impl;
using UnityEngine;

namespace CalsaLio.Strange
{
    /// <summary>
    /// Launching dispatches HMapContextBindingsSignal, so bound commands add their bindings, then
    /// HPostContextBindingsSignal for what needs them all. The audio player is shared by every context.
    /// </summary>
    public class HContext : MVCSContext
    {
        public HContext(MonoBehaviour view)
            : base(view)
        {
            injectionBinder.Bind<IAudioPlayerModel>().To<AudioPlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<HMapContextBindingsSignal>().ToSingleton();
            injectionBinder.Bind<HPostContextBindingsSignal>().ToSingleton();
        }

        public override void Launch()
        {
            injectionBinder.GetInstance<HMapContextBindingsSignal>().Dispatch();
            injectionBinder.GetInstance<HPostContextBindingsSignal>().Dispatch();
        }
    }
}
