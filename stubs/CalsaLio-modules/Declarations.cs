// Stand-in for the CalsaLio SDK modules this game does not contain: the signal and data types only their API interfaces name, declared.
using strange.extensions.signal.impl;

namespace CalsaLio.API
{
    public class CustomizationID
    {
    }
}

namespace CalsaLio.Ads.API.Data
{
    public class AdResultData
    {
    }

    public class AdShowData
    {
    }
}

namespace CalsaLio.Ads.API.Signals
{
    public class OnAdCompleteSignal : Signal<CalsaLio.Ads.API.Data.AdResultData>
    {
    }
}

namespace CalsaLio.Analytics
{
    public class AnalyticsEvent
    {
    }

    public class MonetizationAnalyticsEvent
    {
    }
}

namespace CalsaLio.Auth
{
    public class OnAuthenticateSignal : Signal
    {
    }
}

namespace CalsaLio.Challenges
{
    public class ChallengeData
    {
    }
}

namespace CalsaLio.Config
{
    public abstract class AbstractConfig
    {
    }

    public class OnConfigChangeSignal : Signal
    {
    }
}

namespace CalsaLio.GameplayUI.Content.CrossPromo.API
{
    public class CrossPromoGame
    {
    }

    public class CrossPromoConfig
    {
    }
}

namespace CalsaLio.GameplayUI.Content.Continue
{
    public class OnContinueStartSignal : Signal
    {
    }

    public class OnContinueUpdateSignal : Signal<float>
    {
    }

    public class OnContinueCompleteSignal : Signal
    {
    }
}

namespace CalsaLio.Leaderboards
{
    public class LeaderboardNodeData
    {
    }

    public class OnLeaderboardChangeSignal : Signal
    {
    }
}

namespace CalsaLio.Profile.Nicknames
{
    public class NicknameChangedSignal : Signal<string>
    {
    }
}

namespace CalsaLio.Profile.Avatars
{
    public class AvatarChangedSignal : Signal<int>
    {
    }
}

namespace CalsaLio.Purchases.Implementation
{
    public class ProductInfo
    {
    }
}

namespace CalsaLio.Score
{
    public class OnCurrentScoreChangeSignal : Signal<int>
    {
    }

    public class OnBestScoreChangeSignal : Signal<int>
    {
    }
}

namespace CalsaLio.Statistics.Implementation
{
    public class AdsDeathsAndLevelsStatistics
    {
    }

    public class AdsTimeStatistics
    {
    }
}

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    public class RetentionBonusTimerUpdateSignal : Signal<int>
    {
    }

    public class RetentionBonusChangedSignal : Signal
    {
    }
}

namespace CalsaLio.Economy.Bonuses.Currency
{
    public class CollectCurrencyBonusSignal : Signal<int>
    {
    }

    public class OnCurrencyBonusStatusSignal : Signal<bool>
    {
    }
}

namespace CalsaLio.Economy.Currency
{
    public class OnSoftCurrencySignal : Signal<CalsaLio.Economy.API.SoftCurrencyUpdateData>
    {
    }
}

namespace CalsaLio.Economy.Customization
{
    public class CustomizationItemData
    {
    }

    public class OnCustomizationUnlockedSignal : Signal<CalsaLio.API.CustomizationID>
    {
    }

    public class OnCustomizationActivatedSignal : Signal<CalsaLio.API.CustomizationID>
    {
    }

    public class OnCustomizationUnlockFailedSignal : Signal<CalsaLio.API.CustomizationID>
    {
    }
}
