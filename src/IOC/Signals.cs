/*
 * Declares the app's signal types. Each is a Signal whose type parameters fix what Dispatch passes
 * to listeners, and a separate class per signal lets the injector tell them apart.
 */
using System.Collections.Generic;

namespace Assets.Scripts.IOC.Signal
{
    using strange.extensions.signal.impl;

    public class MainFilterClickedSignal : Signal<MainFiltersEnum> { }
    public class SportFilterClickedSignal : Signal<SportModel> { }
    public class ShowUILoaderSignal : Signal<string> { }
    public class HideUILoaderSignal : Signal { }
    public class LogInLogOutHandlerSignal : Signal<string> { }
    public class UpdateOddsAnimationFirstTimeSignal : Signal { }
    public class MatchOddsUpdatedSignal : Signal { }
    public class UpdateOddsAnimationOnCarouselSignal : Signal { }
    public class GetPlayerInfoDoneSignal : Signal { }
    /// <summary>
    /// Dispatched with true at launch and with false after a login.
    /// </summary>
    public class RegistrationScreenShowSignal : Signal<bool> { }
    public class RegistrationFacebookSignal : Signal { }
    public class RegistrationGuestSignal : Signal { }
    /// <summary>
    /// Carries the locker state together with the message texts and the button actions.
    /// </summary>
    public class ShowUIMessageWithTwoButtonsSignal : Signal<UILockerState, UIMessageInfo> { }
    public class OddTypeChangingSignal : Signal { }
    public class InitScreenSportButtonClick : Signal { }
    public class InitScreenLeagueButtonClick : Signal { }
    public class InviteFriendsSignal : Signal { }
    public class SendGALogEventSignal : Signal<string, string, int> { }
    public class SetupFavoritesSignal : Signal<List<TeamSearchResult>> { }
}
