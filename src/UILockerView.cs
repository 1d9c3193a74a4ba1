/*
 * Init looks up the loader and message panels, with their label and buttons, once, and the other
 * methods switch between the two panels. Through these methods at most one panel is active at a
 * time: ShowLoader and ShowMessage each turn the other panel off, and Hide turns both off.
 */
using ChildComponentGetter;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// Covers the screen with the loader and its message, or with a message and Yes and No buttons.
/// </summary>
public class UILockerView : View
{
    private GameObject _loader;
    private GameObject _message;
    private UILabel _loaderLabel;
    private UILabel _messageLabel;
    private UIButton _yesButton;
    private UIButton _noButton;

    /// <summary>
    /// Must be called before any other method, because they all use the fields it sets; it ends
    /// with both panels hidden.
    /// </summary>
    internal void Init()
    {
        _loader = transform.FindChild("Loader").gameObject;
        _message = transform.FindChild("Message").gameObject;
        _loaderLabel = _loader.transform.GetComponentFromChild<UILabel>("Label");
        _messageLabel = _message.transform.GetComponentFromChild<UILabel>("Text");
        _yesButton = _message.transform.GetComponentFromChild<UIButton>("Yes");
        _noButton = _message.transform.GetComponentFromChild<UIButton>("No");
        Hide();
    }

    internal void ShowLoader(string message)
    {
        _message.SetActive(false);
        _loader.SetActive(true);
        _loaderLabel.text = message;
    }

    internal void ShowMessage(UIMessageInfo info)
    {
        _loader.SetActive(false);
        _message.SetActive(true);
        _messageLabel.text = info.Message;
        _yesButton.GetComponentInChildren<UILabel>().text = info.YesButtonMessage;
        _noButton.GetComponentInChildren<UILabel>().text = info.NoButtonMessage;

        // The locker hides before the action runs, so an action may show it again.
        EventDelegate.Set(_yesButton.onClick, delegate
        {
            Hide();
            info.YesButtonAction();
        });
        // Set clears the earlier handlers, so each click runs only the latest message's action,
        // not one per showing.
        EventDelegate.Set(_noButton.onClick, delegate
        {
            Hide();
            info.NoButtonAction();
        });
    }

    internal void Hide()
    {
        _loader.SetActive(false);
        _message.SetActive(false);
    }
}
