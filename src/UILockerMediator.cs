/*
 * Connects the locker view to its signals: registration readies the view, then hooks the loader,
 * hide and two-button message signals to it, and removal unhooks those same handlers.
 */
using Assets.Scripts.IOC.Signal;
using strange.extensions.mediation.impl;

public class UILockerMediator : Mediator
{
    [Inject]
    public UILockerView View { get; set; }

    [Inject]
    public ShowUILoaderSignal ShowUILoaderSignal { get; set; }

    [Inject]
    public HideUILoaderSignal HideUILoaderSignal { get; set; }

    [Inject]
    public ShowUIMessageWithTwoButtonsSignal ShowUIMessageWithTwoButtonsSignal { get; set; }

    public override void OnRegister()
    {
        // Init runs first because the hooked handlers use the children it finds.
        View.Init();
        ShowUILoaderSignal.AddListener(View.ShowLoader);
        HideUILoaderSignal.AddListener(View.Hide);
        ShowUIMessageWithTwoButtonsSignal.AddListener(ShowMessage);
    }

    public override void OnRemove()
    {
        ShowUILoaderSignal.RemoveListener(View.ShowLoader);
        HideUILoaderSignal.RemoveListener(View.Hide);
        ShowUIMessageWithTwoButtonsSignal.RemoveListener(ShowMessage);
    }

    private void ShowMessage(UILockerState state, UIMessageInfo info)
    {
        View.ShowMessage(info);
    }
}
