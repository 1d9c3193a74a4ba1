/*
 * Connects the filters view to the app-wide filter signals. On register it builds the view's
 * buttons and forwards each view dispatch to the matching global signal; on removal it detaches
 * those same handlers. Delegates compare by target and method, so the removal matches.
 */
using Assets.Scripts.IOC.Signal;
using strange.extensions.mediation.impl;

public class FiltersMediator : Mediator
{
    [Inject]
    public FiltersView View { get; set; }

    [Inject]
    public MainFilterClickedSignal MainFilterClickedSignal { get; set; }

    [Inject]
    public SportFilterClickedSignal SportFilterClickedSignal { get; set; }

    public override void OnRegister()
    {
        View.Init();
        View.MainFilterClick.AddListener(MainFilterClickedSignal.Dispatch);
        View.SportClick.AddListener(SportFilterClickedSignal.Dispatch);
    }

    public override void OnRemove()
    {
        View.MainFilterClick.RemoveListener(MainFilterClickedSignal.Dispatch);
        View.SportClick.RemoveListener(SportFilterClickedSignal.Dispatch);
    }
}
