/*
 * Sets up bindings when the context starts, then opens the registration screen. Each view type is
 * paired with its mediator, two GameObject pools are bound under PoolConstants names to copy the
 * root's prefabs, and the two login signals run their commands when dispatched.
 */
using Assets.Scripts.IOC.Signal;
using strange.extensions.context.impl;
using strange.extensions.pool.api;
using UnityEngine;

public class GameContext : MVCSContext
{
    public GameContext(MonoBehaviour view) : base(view)
    {
    }

    protected override void mapBindings()
    {
        // The context view is the GameRoot that created this context, so its prefab fields must be
        // set before it wakes.
        var root = (GameRoot)contextView;

        mediationBinder.Bind<MatchesContainerView>().To<MatchesContainerMediator>();
        mediationBinder.Bind<RegistrationScreenView>().To<RegistrationScreenMediator>();
        mediationBinder.Bind<UILockerView>().To<UILockerMediator>();
        mediationBinder.Bind<FiltersView>().To<FiltersMediator>();
        mediationBinder.Bind<MatchView>().To<MatchMediator>();

        injectionBinder.Bind<IPool<GameObject>>().ToValue(new GameObjectPool(root.SportButtonPrefab)).ToName(PoolConstants.INITSCREEN_SPORTBUTTON);
        injectionBinder.Bind<IPool<GameObject>>().ToValue(new GameObjectPool(root.LeagueButtonPrefab)).ToName(PoolConstants.INITSCREEN_LEAGUEBUTTON);

        commandBinder.Bind<RegistrationGuestSignal>().To<RegistrationGuestCommand>();
        commandBinder.Bind<RegistrationFacebookSignal>().To<RegistrationFacebookCommand>();
    }

    public override void Launch()
    {
        injectionBinder.GetInstance<RegistrationScreenShowSignal>().Dispatch(true);
    }
}
