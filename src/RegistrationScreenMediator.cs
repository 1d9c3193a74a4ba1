/*
 * Drives the registration screen: it wires the view's Facebook, guest and hide signals, and on
 * each show it resets the language and odd type, then loads the default leagues from the server.
 * It sends one team request for each league and counts the replies, building pooled league buttons
 * once every reply has arrived. Clicking a league expands or collapses its team items. Hiding the
 * screen dispatches the teams whose toggles are on as favourites. The leagues, teams, counters and
 * button list are shared state, reset and rebuilt by the server callbacks.
 */
using System;
using System.Collections.Generic;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using LitJson;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.pool.api;
using Assets.Scripts.IOC.Signal;

public class RegistrationScreenMediator : Mediator
{
    [Inject]
    public RegistrationScreenView View { get; set; }

	[Inject]
	public RegistrationScreenShowSignal RegistrationScreenShowSignal { get; set; }

    [Inject]
    public RegistrationFacebookSignal RegistrationFacebookSignal {get; set;}

    [Inject]
    public RegistrationGuestSignal RegistrationGuestSignal {get; set;}

	[Inject]
	public ShowUILoaderSignal ShowLoaderSignal { get; set; }

    [Inject]
    public ShowUIMessageWithTwoButtonsSignal ShowUIMessageWithTwoButtonsSignal {get;set;}

	[Inject]
	public HideUILoaderSignal HideUiLoaderSignal { get; set; }


    [Inject]
    public OddTypeChangingSignal OddTypeChangingSignal {get;set;}

    [Inject]
    public InitScreenSportButtonClick InitScreenSportButtonClick { get; set; }

    [Inject]
    public InitScreenLeagueButtonClick InitScreenLeagueButtonClick { get; set; }
    [Inject]
    public ApplicationModel ApplicationModel { get; set; }

    [Inject]
    public ServerAzure ServerAzure {get; set; }

    /// <summary>
    /// Pool of buttons for all sports in registration screen on initial screen
    /// </summary>
    [Inject( PoolConstants.INITSCREEN_SPORTBUTTON )]
    public IPool<GameObject> InitScreenSportButtonPool {get;set;}

    /// <summary>
    /// Pool of buttons for all leagues in registration screen on initial screen
    /// </summary>
    [Inject( PoolConstants.INITSCREEN_LEAGUEBUTTON )]
    public IPool<GameObject> InitScreenLeagueButtonPool {get;set;}

	[Inject]
	public InviteFriendsSignal InviteFriendsSignal { get; set; }

    [Inject]
    public SendGALogEventSignal SendGALogEventSignal { get; set; }

	[Inject]
	public FaceBookModel FaceBookModel { get; set; }

    [Inject]
    public SetupFavoritesSignal SetupFavoritesSignal { get; set; }

	public override void OnRegister()
	{
		// The view is initialised before its signals get listeners.
		View.Init();
        View.clickFacebook.AddListener(RegistrationFacebook);
        View.clickGuest.AddListener(RegistrationGuest);
		View.HideRegistrationScreen.AddListener(Hide);
		RegistrationScreenShowSignal.AddListener(ShowRegistrationScreen);

        // Facebook is initialised only once, even if the mediator is registered again.
        if (!Facebook.Unity.FB.IsInitialized) {
            Facebook.Unity.FB.Init(OnInitComplete);
        }
	}

	public override void OnRemove()
	{
        View.clickFacebook.RemoveListener(RegistrationFacebook);
        View.clickGuest.RemoveListener(RegistrationGuest);
		View.HideRegistrationScreen.RemoveListener(Hide);
		RegistrationScreenShowSignal.RemoveListener(ShowRegistrationScreen);
	}

    /// <summary>
    /// These fields are filled by the server callbacks and read by the click and hide handlers.
    /// </summary>
    List<DefaultLeague> leagues = new List<DefaultLeague>();
    List<TeamSearchResult> teams = new List<TeamSearchResult>();
    bool _wasLobbyShowFirstTime = false;
    bool _wasleaguesLoaded = false;
    /// <summary>
    /// Expected replies and replies so far for the current batch of team requests.
    /// </summary>
    int _countOfTeamRequest = 0;
    int _currentAmountOfTeamRequest = 0;
    /// <summary>
    /// Each button is paired with the exact delegate added to it, because RemoveListener needs that
    /// same instance when the button goes back to the pool.
    /// </summary>
    List<KeyValuePair<LeagueButtonView, Action>> _leagueButtons = new List<KeyValuePair<LeagueButtonView, Action>>();
    TimeOutForLoader timeoutForLoader;
    float timeOut = 30;

    void NeedShowFriendsPopupOrClose()
    {
        //if facebook
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            View.NextScreen ();
        } else {
            Hide ();
        }
    }

	void Hide()
	{
		// Friends are invited only when logged in to Facebook with friends selected. The
		// favourites are always dispatched from every loaded team whose IsSelected flag is set.
		if (Facebook.Unity.FB.IsLoggedIn && FaceBookModel.IsSelectedFriends ())
		{
			InviteFriendsSignal.Dispatch ();
            SendGALogEventSignal.Dispatch("Social", "Invite_Friends_Screen_Pressed", 1);
		}
		View.ShowRegistrationScreen (false);
        SetupFavoritesSignal.Dispatch(teams.FindAll(t => t.IsSelected));
	}

    void OnInitComplete()
    {
    }

    /// <summary>
    /// The login flag is saved and the loader shown before the login signal is dispatched, then the
    /// screen closes at once.
    /// </summary>
    void RegistrationFacebook()
    {
        SaveEventThatSomeLoginButtonWasPressed();

        ShowLoader(Localization.Get("Loader_Logging_As_Facebook"));

        RegistrationFacebookSignal.Dispatch();

		Hide();
    }

    void RegistrationGuest()
    {
        // Guest login asks for confirmation first. Yes runs RegistrationGuestAction, while No only
        // dispatches the hide-loader signal.
        ShowUIMessageWithTwoButtonsSignal.Dispatch(UILockerState.WithTwoButtons,new UIMessageInfo
            {
                Message = Localization.Get("Popup_General_LoginAsGuest"),
                YesButtonMessage = Localization.Get("Yes"),
                NoButtonMessage = Localization.Get("No"),
                YesButtonAction = RegistrationGuestAction,
                NoButtonAction = HideUiLoaderSignal.Dispatch
            });
    }

    void RegistrationGuestAction()
    {
        SaveEventThatSomeLoginButtonWasPressed();
        ShowLoader(Localization.Get("Loader_Logging_As_Guest"));

        RegistrationGuestSignal.Dispatch();

		Hide();
    }

    public void ShowRegistrationScreen(bool status) {
        // The first time the screen is hidden, the tapjoy item is shown, and only that once.
        if(!_wasLobbyShowFirstTime && !status) {
            _wasLobbyShowFirstTime = true;
			View.tapjoyItem.Show();
        }
		if (status) {
            View.ShowRegistrationScreen(status);

            // Because the flag is cleared just above the check, the leagues are requested again on
            // every show.
            _wasleaguesLoaded = false;
			Localization.language = Local.Languages.English.ToString();

            ApplicationModel.IsOddTypeAmerican = false;

            View.ShowFirstScreen();

            if (!_wasleaguesLoaded)
                ServerAzure.GetDefaultLeagues(OnDefaultLeagues);
		}
	}

    /// <summary>
    /// Asks for each league's teams and counts the answers.
    /// </summary>
    void OnDefaultLeagues(Hub hub, ClientMessage originalMessage, ResultMessage result)
    {
        // ReturnValue is serialised back to JSON so LitJson can map it into typed DefaultLeague
        // objects.
        leagues = JsonMapper.ToObject<List<DefaultLeague>>(JsonMapper.ToJson(result.ReturnValue));
        teams.Clear();
        // For 3 leagues the count is 3, so the buttons are built on the third reply. With no
        // leagues no request is sent, so the buttons are never rebuilt.
        _countOfTeamRequest = leagues.Count;
        _currentAmountOfTeamRequest = 0;
        foreach (var league in leagues)
            ServerAzure.GetLeagueTeams(league.Id, OnLeagueTeams);
    }

    void OnLeagueTeams(Hub hub, ClientMessage originalMessage, ResultMessage result)
    {
        // Replies can arrive in any order. Teams are simply appended, and grouping by league Id
        // happens later.
        teams.AddRange(JsonMapper.ToObject<List<TeamSearchResult>>(JsonMapper.ToJson(result.ReturnValue)));
        if (++_currentAmountOfTeamRequest == _countOfTeamRequest)
            SetupLeagueButtons();
    }

    /// <summary>
    /// One pooled button a league, in the order of the default leagues.
    /// </summary>
    void SetupLeagueButtons()
    {
        // Old buttons lose their click handler and team items before they return to the pool, so a
        // reused instance starts closed and unbound.
        foreach (var button in _leagueButtons)
        {
            button.Key.ClickSignal.RemoveListener(button.Value);
            CloseLeague(button.Key);
            InitScreenLeagueButtonPool.ReturnInstance(button.Key.gameObject);
        }
        _leagueButtons.Clear();

        foreach (var league in leagues)
        {
            // Buttons are added in league order, which is also the order RepositionLeagues stacks
            // them in.
            var view = InitScreenLeagueButtonPool.GetInstance().GetComponent<LeagueButtonView>();
            view.transform.parent = View.LeaguesTable;
            view.SetupButton(teams.FindAll(t => t.TeamLeague.Id == league.Id));
            // The height of each team row comes from the team item prefab's widget and is used
            // later by CalculateSizeOfElements.
            view.SetHeightOfElement(View.TeamItemPrefab.GetComponent<UIWidget>().height);
            // The lambda captures this iteration's view, so each button toggles its own league.
            Action click = () => LeagueClick(view);
            view.ClickSignal.AddListener(click);
            _leagueButtons.Add(new KeyValuePair<LeagueButtonView, Action>(view, click));
        }
        _wasleaguesLoaded = true;
        RepositionLeagues();
    }

    /// <summary>
    /// Opens a closed league with a team item a team, or closes an open one.
    /// </summary>
    void LeagueClick(LeagueButtonView league)
    {
        // There is no separate open flag: a league counts as open whenever its grid has children.
        if (league.TeamsGrid.childCount > 0)
        {
            CloseLeague(league);
        }
        else
        {
            league.SetArrow(true);
            // Items must exist before InitToggles, which matches each toggle to TeamsData by child
            // index.
            foreach (var team in league.TeamsData)
                league.SetupTeamItem(NGUITools.AddChild(league.TeamsGrid.gameObject, View.TeamItemPrefab), team.TeamResult);
            league.InitToggles();
            league.Reposition();
            // With rows 40 high, padding.y 5, 3 teams and a 60-high button, the size is (40+10)*3
            // + 10 + 60 = 220.
            league.CalculateSizeOfElements();
        }
        RepositionLeagues();
    }

    void CloseLeague(LeagueButtonView league)
    {
        league.SetArrow(false);
        // This removes every team item so that childCount drops to zero, which is the closed state
        // the other methods test.
        while (league.TeamsGrid.childCount > 0)
            NGUITools.Destroy(league.TeamsGrid.GetChild(0));
    }

    /// <summary>
    /// Stacks the leagues: an open one by its SizeOfElements, a closed one by its button's height.
    /// </summary>
    void RepositionLeagues()
    {
        // With two 60-high buttons where the first is open at size 220, the positions are y = 0
        // and y = -220.
        float y = 0;
        foreach (var button in _leagueButtons)
        {
            var league = button.Key;
            league.transform.localPosition = new Vector3(0, -y, 0);
            y += league.TeamsGrid.childCount > 0 ? league.SizeOfElements : league.GetComponent<UIWidget>().height;
        }
    }

    void ShowLoader(string message)
    {
        ShowLoaderSignal.Dispatch(message);
    }

    void SaveEventThatSomeLoginButtonWasPressed()
    {
        // The login-pressed flag is written and saved immediately, so it is stored even if the
        // login does not complete.
        PlayerPrefsJSON.SetString("login_button_state","login_button_pressed",false);
        PlayerPrefsJSON.Save();
    }
}
