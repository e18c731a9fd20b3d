// Stand-in for the CalsaLio SDK modules this game does not contain: the window binding commands WindowContext runs.
// Their modules' windows are not in this game, so each has nothing to bind.
using strange.extensions.command.impl;

namespace CalsaLio.AsyncLoader.Commands
{
    public class BindAsyncLoaderCommand : Command
    {
        public override void Execute()
        {
            // The async loader module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Economy.Bonuses.Currency.Commands
{
    public class BindCurrencyBonusWindowCommand : Command
    {
        public override void Execute()
        {
            // The currency bonus module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Ads.ContextBinding
{
    public class BindFittingForBannerCommand : Command
    {
        public override void Execute()
        {
            // The banner ads module's windows are not in this game: nothing to bind.
        }
    }

    public class BindRemoveAdsWindowButtonCommand : Command
    {
        public override void Execute()
        {
            // The remove ads module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Settings.ContextBinding
{
    public class BindSettingsWindowCommand : Command
    {
        public override void Execute()
        {
            // The settings module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Leaderboards
{
    public class BindLeaderboardsWindowCommand : Command
    {
        public override void Execute()
        {
            // The leaderboards module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Profile.Avatars
{
    public class BindAvatarsWindowCommand : Command
    {
        public override void Execute()
        {
            // The avatars module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Economy
{
    public class BindCustomizationWindowCommand : Command
    {
        public override void Execute()
        {
            // The customization module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Quit
{
    public class BindQuitWindowCommand : Command
    {
        public override void Execute()
        {
            // The quit module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Purchases.Commands
{
    public class BindRestorePurchasesButtonCommand : Command
    {
        public override void Execute()
        {
            // The purchases module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Result.ContextBinding
{
    public class BindResultWindowCommand : Command
    {
        public override void Execute()
        {
            // The result module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.LetterCollection.ContextBinding
{
    public class BindLettersWindowCommand : Command
    {
        public override void Execute()
        {
            // The letter collection module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Rate.ContextBinding
{
    public class BindRaterWindowCommand : Command
    {
        public override void Execute()
        {
            // The rater module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Feedback.ContextBinding
{
    public class BindFeedbackWindowCommand : Command
    {
        public override void Execute()
        {
            // The feedback module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Challenges.ContextBinding
{
    public class BindChallengesWindowCommand : Command
    {
        public override void Execute()
        {
            // The challenges module's windows are not in this game: nothing to bind.
        }
    }

    public class BindChallengePopupCommand : Command
    {
        public override void Execute()
        {
            // The challenge popup module's windows are not in this game: nothing to bind.
        }
    }
}

namespace CalsaLio.Utils
{
    public class BindWindowsAnalyticsCommand : Command
    {
        public override void Execute()
        {
            // The windows analytics module's windows are not in this game: nothing to bind.
        }
    }
}
