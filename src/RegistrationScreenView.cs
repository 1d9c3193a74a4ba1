/*
 * Drives the registration screen. Init finds the step container, the login step's Leagues table
 * and the three buttons, and forwards their clicks to view signals. The step methods then show one
 * child of Screens at a time. Init must run before any step is shown, because it sets the
 * container.
 */
using ChildComponentGetter;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// The registration screen: its steps are the children of Screens, the first with the login buttons.
/// </summary>
public class RegistrationScreenView : View
{
    public TapjoyItem tapjoyItem;
    public GameObject TeamItemPrefab;

    internal Signal clickFacebook = new Signal();
    internal Signal clickGuest = new Signal();
    internal Signal HideRegistrationScreen = new Signal();

    private Transform _screens;
    private int _currentScreen;

    internal Transform LeaguesTable { get; private set; }

    internal void Init()
    {
        _screens = transform.FindChild("Screens");
        Transform login = _screens.GetChild(0);
        LeaguesTable = login.FindChild("Leagues");

        EventDelegate.Add(login.GetComponentFromChild<UIButton>("Facebook").onClick, clickFacebook.Dispatch);
        EventDelegate.Add(login.GetComponentFromChild<UIButton>("Guest").onClick, clickGuest.Dispatch);
        EventDelegate.Add(this.GetComponentFromChild<UIButton>("Close").onClick, HideRegistrationScreen.Dispatch);
    }

    internal void ShowRegistrationScreen(bool status)
    {
        gameObject.SetActive(status);
    }

    internal void ShowFirstScreen()
    {
        ShowScreen(0);
    }

    internal void NextScreen()
    {
        ShowScreen(_currentScreen + 1);
    }

    private void ShowScreen(int index)
    {
        _currentScreen = index;
        // Only the child at index is shown, and past the last child none is; NextScreen from the
        // second of two steps hides both.
        for (int i = 0; i < _screens.childCount; i++)
            _screens.GetChild(i).gameObject.SetActive(i == index);
    }
}
