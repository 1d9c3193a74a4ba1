using System.Collections.Generic;
using ChildComponentGetter;
using Shared.SportEvents;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// A match row with its three panels: the side (BetInTeam), the stake (BetInAmount) and the placed
/// bet (BetOut). The filled rows are kept in a static list, the first of which is selected after a load.
/// </summary>
public class MatchView : View
{
    private static readonly List<MatchView> _matches = new List<MatchView>();

    internal Signal ConfirmBet = new Signal();

    private MatchBetInTeamView _betInTeam;
    private MatchBetInAmountView _betInAmount;
    private MatchBetOutView _betOut;

    internal MatchModel Match { get; private set; }

    internal SelectedOddSideEnum BetSide { get; private set; }

    internal int BetAmount
    {
        get { return _betInAmount.getBetAmount; }
    }

    internal void Init(PlayerInfoModel playerInfoModel)
    {
        _betInTeam = new MatchBetInTeamView(transform.FindChild("BetInTeam"));
        _betInAmount = new MatchBetInAmountView(transform.FindChild("BetInAmount"), playerInfoModel);
        _betOut = new MatchBetOutView(transform.FindChild("BetOut"));

        EventDelegate.Add(transform.FindChild("BetInAmount").FindChild("Amount").GetComponentFromChild<UIButton>("Confirm").onClick, ConfirmBet.Dispatch);
        EventDelegate.Add(GetComponent<UIButton>().onClick, Select);
    }

    internal static void ClearMatchesList()
    {
        _matches.Clear();
    }

    internal static void SelectFirstMatch()
    {
        // Ended matches get no row, so a list of only those has none to select.
        if (_matches.Count > 0)
            _matches[0].Select();
    }

    /// <summary>
    /// The country's flag, or "International" where there is no country or the atlas has no such flag.
    /// </summary>
    internal static string CheckFlagForInternational(UISprite sprite, string country)
    {
        if (string.IsNullOrEmpty(country) || sprite.atlas.GetSprite(country) == null)
            return "International";

        return country;
    }

    internal void FillData(MatchModel match, BetModel bet)
    {
        Match = match;
        if (!_matches.Contains(this))
            _matches.Add(this);

        if (bet != null)
        {
            ShowBet(bet);
            return;
        }

        _betInTeam.FillData(this, match.DrawOdd, "X", match.HomeOdd, match.HomeTeamName, match.HomeTeamCountry,
            match.AwayOdd, match.AwayTeamName, match.AwayTeamCountry, match.SportType);
        ShowPanel("BetInTeam");
    }

    internal void SetBetSide(SelectedOddSideEnum side)
    {
        BetSide = side;
    }

    internal void BetInClick()
    {
        _betInAmount.Deselect();
        switch (BetSide)
        {
            case SelectedOddSideEnum.Home:
                _betInAmount.FillData(Match.HomeTeamCountry, Match.HomeOdd, Match.HomeTeamName);
                break;
            case SelectedOddSideEnum.Away:
                _betInAmount.FillData(Match.AwayTeamCountry, Match.AwayOdd, Match.AwayTeamName);
                break;
            default:
                _betInAmount.FillData(string.Empty, Match.DrawOdd, Match.HomeTeamName, Match.AwayTeamName);
                break;
        }
        ShowPanel("BetInAmount");
    }

    internal string OddOf(SelectedOddSideEnum side)
    {
        return side == SelectedOddSideEnum.Home ? Match.HomeOdd : side == SelectedOddSideEnum.Away ? Match.AwayOdd : Match.DrawOdd;
    }

    /// <summary>
    /// The current odd is the match's odd for the bet's side; the bet's own odd shows in brackets.
    /// </summary>
    internal void ShowBet(BetModel bet)
    {
        string stake = bet.Stake.ToString("N0", ApplicationModel.CurrentCulture);
        string toWin = bet.ToWin.ToString("N2", ApplicationModel.CurrentCulture);
        string odd = bet.Odd.ToString();

        switch (bet.Side)
        {
            case SelectedOddSideEnum.Home:
                _betOut.FillData(Match.HomeTeamCountry, Match.HomeTeamName, Match.HomeOdd, odd, stake, toWin, Match.SportType);
                break;
            case SelectedOddSideEnum.Away:
                _betOut.FillData(Match.AwayTeamCountry, Match.AwayTeamName, Match.AwayOdd, odd, stake, toWin, Match.SportType);
                break;
            default:
                _betOut.FillData(string.Empty, Match.HomeTeamName, Match.AwayTeamName, Match.DrawOdd, odd, stake, toWin, Match.SportType);
                break;
        }
        ShowPanel("BetOut");
    }

    /// <summary>
    /// Deselects the other rows and lets the stream follow this match.
    /// </summary>
    internal void Select()
    {
        foreach (var match in _matches)
            if (match != this)
                match._betOut.Deselect();
        _betOut.Select();

        if (Match.IsLive && !string.IsNullOrEmpty(Match.StreamUrl))
            VirtualStreamController.Instance.LoadStream(Match.StreamUrl);
        else
            VirtualStreamController.Instance.SetStream(Match.SportType, Localization.Get("Stream_NoStream"));
    }

    private void ShowPanel(string panel)
    {
        foreach (var name in new[] { "BetInTeam", "BetInAmount", "BetOut" })
            transform.FindChild(name).gameObject.SetActive(name == panel);
    }
}
