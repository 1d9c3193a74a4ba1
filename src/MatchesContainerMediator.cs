/*
 * Fetches lists of virtual matches from the server for the chosen main filter (live, upcoming, my
 * bets) and sport, and fills the match list view with the result. A filter click updates the
 * shared state (status, sport id, request type), builds a request from it, stores it in _request
 * and sends it. The callback shows an answer only if the request it echoes equals _request, so
 * answers to earlier requests are dropped. Login or logout clears the list and resets the sport
 * and status. Listeners added in OnRegister are removed in OnRemove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.IOC.Signal;
using BestHTTP.SignalR;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using LitJson;
using strange.extensions.mediation.impl;
using UnityEngine;

public class MatchesContainerMediator : Mediator
{
    [Inject]
    public MatchesContainerView View { get; set; }

    [Inject]
    public ServerAzure ServerAzure { get; set; }

    [Inject]
    public PlayerInfoModel PlayerInfoModel { get; set; }

    [Inject]
    public MainFilterClickedSignal MainFilterClickedSignal { get; set; }

    [Inject]
    public ShowUILoaderSignal ShowLoaderSignal { get; set; }
    [Inject]
    public HideUILoaderSignal HideUiLoaderSignal { get; set; }

    [Inject]
    public SportFilterClickedSignal SportFilterClickedSignal { get; set; }

    [Inject]
    public LogInLogOutHandlerSignal LogInLogOutHandlerSignal { get; set; }

    [Inject]
    public UpdateOddsAnimationFirstTimeSignal UpdateOddsAnimationSingleMatchSignal { get; set; }

    [Inject]
    public MatchOddsUpdatedSignal MatchOddsUpdatedSignal { get; set; }

    [Inject]
    public UpdateOddsAnimationOnCarouselSignal UpdateOddsAnimationOnCarouselSignal { get; set; }

    [Inject]
    public GetPlayerInfoDoneSignal GetPlayerInfoDoneSignal { get; set; }

    //Default
    private MainFiltersEnum _currentFilter = MainFiltersEnum.Live;
    /// <summary>
    /// Holds the last request sent. A response is shown only if the request it answers equals this.
    /// </summary>
    private GetMatchesByFilterRequest _request;

    /// <summary>
    /// CreateRequest copies these fields into each request, and each handler changes only some of
    /// them, so the rest carry over from earlier clicks.
    /// </summary>
    private GetMatchesByFilterMatchStatusEnum _matchStatus;
    private int _sportId;
    private GetMatchesByFilterType _requestType = GetMatchesByFilterType.All;
    private bool _showMyBets;
    private bool _needToSelectFirstMatch;


    public override void OnRegister()
    {
        View.Init();

        MainFilterClickedSignal.AddListener(MainFilterClicked);
        SportFilterClickedSignal.AddListener(SportFilterClicked);
        LogInLogOutHandlerSignal.AddListener(LoginLogout);
        // Odds updates go straight to the carousel signal's Dispatch, and OnRemove must remove
        // that same method group.
        MatchOddsUpdatedSignal.AddListener(UpdateOddsAnimationOnCarouselSignal.Dispatch);

        GetPlayerInfoDoneSignal.AddListener(GetPlayerInfoDone);
    }



    public override void OnRemove()
    {
        MainFilterClickedSignal.RemoveListener(MainFilterClicked);
        SportFilterClickedSignal.RemoveListener(SportFilterClicked);
        LogInLogOutHandlerSignal.RemoveListener(LoginLogout);
        MatchOddsUpdatedSignal.RemoveListener(UpdateOddsAnimationOnCarouselSignal.Dispatch);
        GetPlayerInfoDoneSignal.RemoveListener(GetPlayerInfoDone);
    }

    private void GetPlayerInfoDone()
    {
        _needToSelectFirstMatch = true;
    }

    /// <summary>
    /// Resets to all sports and status All but keeps the current main filter; no request is sent
    /// here.
    /// </summary>
    private void LoginLogout(string type)
    {
        View.ClearMatches();
        _requestType = GetMatchesByFilterType.All;
        _sportId = 0;
        InitForRequest();
    }

    private void InitForRequest()
    {
        _request = null;
        _matchStatus = GetMatchesByFilterMatchStatusEnum.All;
    }

    /// <summary>
    /// The current match status is kept, so picking a sport while on Live asks for live matches of
    /// that sport. Only a name of exactly "All Sports" selects the All request type.
    /// </summary>
    private void SportFilterClicked(SportModel sport)
    {
        ShowLoaderSignal.Dispatch(string.Empty);
        _sportId = sport.SportId;

        _requestType = sport.SportName.Equals("All Sports") ? GetMatchesByFilterType.All : GetMatchesByFilterType.SportModel;

        _request = CreateRequest();
        ServerAzure.GetMatchesByFilter(_request, GetMatchesCallback);

    }

    private void MainFilterClicked(MainFiltersEnum type)
    {
        ShowLoaderSignal.Dispatch(string.Empty);
        _showMyBets = false;
        // None repeats the current filter's request.
        if (type == MainFiltersEnum.None)
            type = _currentFilter;        
        switch (type)
        {
            case MainFiltersEnum.Upcoming:
                _currentFilter = MainFiltersEnum.Upcoming;
                _matchStatus = GetMatchesByFilterMatchStatusEnum.Not_Started;

                _request = CreateRequest();

                ServerAzure.GetMatchesByFilter(_request, GetMatchesCallback);

                break;
            case MainFiltersEnum.Live:
                _currentFilter = MainFiltersEnum.Live;

                _matchStatus = GetMatchesByFilterMatchStatusEnum.Live;
                
                _request = CreateRequest();

                ServerAzure.GetMatchesByFilter(_request, GetMatchesCallback);

                break;
            // My bets resets the status to All before the request is built, and _showMyBets makes
            // the callback keep only matches the player has bet on.
            case MainFiltersEnum.MyBets:
                _currentFilter = MainFiltersEnum.MyBets;

                InitForRequest();

                _request = CreateRequest();

                ServerAzure.GetMatchesByFilter(_request, GetMatchesCallback);

                _showMyBets = true;
                break;
        }

        PlayerInfoModel.CurrentMainFilter = _currentFilter;
    }

    /// <summary>
    /// The match type is always Virtual. The caller stores the returned object in _request and
    /// sends it, so answers can be compared against it.
    /// </summary>
    private GetMatchesByFilterRequest CreateRequest()
    {
        return new GetMatchesByFilterRequest
        {
            SportId = _sportId,
            MatchType = MatchTypeEnum.Virtual,
            MatchStatus = _matchStatus,
            RequestType = _requestType,
        };
    }

    /// <summary>
    /// Once past the staleness check it clears both the view and MatchView's list and hides the
    /// loader. A null answer then fails the second check, which leaves an empty list with the label
    /// unchanged.
    /// </summary>
    private void GetMatchesCallback(Hub hub, ClientMessage originalMessage, ResultMessage result)
    {
        // An answer to an older request is dropped before it clears the list or hides the loader;
        // a null answer still does both.
        if (result.ReturnValue != null && !IsActualResponse(originalMessage, result.ReturnValue))
            return;
        View.ClearMatches();
        MatchView.ClearMatchesList();
        HideUiLoaderSignal.Dispatch();

        if (IsActualResponse(originalMessage, result.ReturnValue))
        {
            var matches = ParseData(result.ReturnValue);
            // Because false sorts before true, live matches come first and each group is ordered
            // by date. For example, a live match at 18:00 comes before a not-started one at 12:00.
            matches = matches.OrderBy(m => !m.IsLive).ThenBy(m => m.MatchDate).ToList();

            if (_showMyBets)
            {
                var myBets = new List<MatchModel>();

                foreach(var match in matches)
                {
                    // A match is kept when one of the player's bets has a MatchId equal to the
                    // match id as text.
                    if (PlayerInfoModel.Bets.Find(b => b.MatchId == match.MatchId.ToString()) != null)
                    {
                        myBets.Add(match);
                    }
                }
                matches = myBets;
            }

            // Ended matches are skipped below, so a list of only those shows the no-matches label.
            if (matches.Any(m => m.Status != MatchStatusEnum.Ended))
            {
                View.SetNoMatchesLabel(string.Empty);
                foreach (var match in matches)
                {
                    if (match.Status != MatchStatusEnum.Ended)
                        View.InstantiateMatch(match);
                }
                View.Reposition();

                UpdateOddsAnimationSingleMatchSignal.Dispatch();

                _needToSelectFirstMatch = false;
                // Invoke calls SelectMatch by name 0.2 seconds later, so renaming that method
                // breaks the call without a compile error.
                Invoke("SelectMatch", 0.2f);
            }
            else
            {
                // Upcoming falls to default and shows no text. Only My bets also puts up the
                // soccer stream placeholder.
                switch (_currentFilter)
                {
                    case MainFiltersEnum.Live:
                        View.SetNoMatchesLabel(Localization.Get("NoMatches_Live"));
                        break;

                    case MainFiltersEnum.MyBets:
                        View.SetNoMatchesLabel(Localization.Get("NoMatches_MyBets"));
                        VirtualStreamController.Instance.SetStream("Soccer", Localization.Get("Stream_NoStream"));
                        break;

                    default:
                        View.SetNoMatchesLabel(string.Empty);
                        break;
                }
            }

            // Stores a copy of the sorted, filtered list, including ended matches that were not
            // shown.
            PlayerInfoModel.MatchesFromCurrentFilter = new List<MatchModel>(matches);
        }
    }

    private void SelectMatch()
    {
        MatchView.SelectFirstMatch();
    }

    /// <summary>
    /// Serialises the SignalR return object back to JSON text with LitJson, then maps that text
    /// into a list of MatchModel.
    /// </summary>
    private List<MatchModel> ParseData(object dataParameter)
    {
        var data = JsonMapper.ToJson(dataParameter);
        return JsonMapper.ToObject<List<MatchModel>>(data);
    }

    /// <summary>
    /// Rebuilds the answered request from the call's first argument, a cast that throws if that
    /// argument is not a string. It then compares that request with _request, and null data never
    /// counts.
    /// </summary>
    private bool IsActualResponse(ClientMessage originalMessage, object data)
    {
        var answered = new GetMatchesByFilterRequest();
        answered.FromJson((string)originalMessage.Args[0]);
        return (data != null) && answered.Equals(_request);
    }
}
