/*
 * Configures the window system's StrangeIoC context. It binds one shared window model and the
 * WindowFactory found in the scene, attaches mediators to window sound and close-button views, and
 * chains commands to two context signals. The feature-window binding commands run when
 * HMapContextBindingsSignal fires, and InitWindowModelCommand runs when HPostContextBindingsSignal
 * fires.
 */
using CalsaLio.Ads.ContextBinding;
using CalsaLio.AsyncLoader.Commands;
using CalsaLio.Challenges.ContextBinding;
using CalsaLio.Economy;
using CalsaLio.Economy.Bonuses.Currency.Commands;
using CalsaLio.Feedback.ContextBinding;
using CalsaLio.LetterCollection.ContextBinding;
using CalsaLio.Profile.Avatars;
using CalsaLio.Purchases.Commands;
using CalsaLio.Quit;
using CalsaLio.Rate.ContextBinding;
using CalsaLio.Result.ContextBinding;
using CalsaLio.Settings.ContextBinding;
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;
using CalsaLio.Utils;
using CalsaLio.Leaderboards;
using CalsaLio.Windows.Audio;
using CalsaLio.Windows.Commands;
using CalsaLio.Windows.Factory;
using UnityEngine;

namespace CalsaLio.Windows.Context
{
    public class WindowContext : HContext
    {
        public WindowContext(MonoBehaviour view)
            : base(view)
        {
        }

        protected override void mapBindings()
        {
            Debug.Log("[WindowContext] mapBindings()");

            // ToSingleton with CrossContext gives this context and other contexts the same
            // WindowModel instance.
            injectionBinder.Bind<IWindowModel>().To<WindowModel>().ToSingleton().CrossContext();
            // A WindowFactory must already be in the scene when bindings are mapped, because the
            // instance found at that moment is bound as is.
            injectionBinder.Bind<WindowFactory>().ToValue(Object.FindObjectOfType<WindowFactory>()).CrossContext();

            mediationBinder.BindView<WindowSound>().ToMediator<WindowSoundMediator>();
            mediationBinder.BindView<CloseWindowButton>()
                .ToMediator<CloseWindowButtonMediator>()
                .ToMediator<HButtonSoundMediator>();

            // InSequence runs these binding commands one after another, in the listed order.
            commandBinder.Bind<HMapContextBindingsSignal>()
            .To<BindAsyncLoaderCommand>()
            .To<BindCurrencyBonusWindowCommand>()
            .To<BindFittingForBannerCommand>()
            .To<BindSettingsWindowCommand>()
            .To<BindLeaderboardsWindowCommand>()
            .To<BindAvatarsWindowCommand>()
            .To<BindCustomizationWindowCommand>()
            .To<BindQuitWindowCommand>()
            .To<BindRestorePurchasesButtonCommand>()
            .To<BindRemoveAdsWindowButtonCommand>()
            .To<BindResultWindowCommand>()
            .To<BindLettersWindowCommand>()
            .To<BindRaterWindowCommand>()
            .To<BindFeedbackWindowCommand>()
            .To<BindChallengesWindowCommand>()
            .To<BindChallengePopupCommand>()
            .To<BindWindowsAnalyticsCommand>()
            .InSequence();

            commandBinder.Bind<HPostContextBindingsSignal>().To<InitWindowModelCommand>().InSequence();
        }
    }
}
