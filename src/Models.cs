/*
 * Data classes for matches, sports, teams, bets and the player, filled from server JSON and read
 * by the views. Static settings choose the culture and the odds format. The lists start empty, so
 * a search of the bets works before any login.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.SportEvents;

public class MatchModel
{
    public int MatchId;
    public DateTime MatchDate;
    public bool IsLive;
    public MatchStatusEnum Status;
    public int SportId;
    public string SportType;
    public string StreamUrl;
    public string HomeTeamName;
    public string HomeTeamCountry;
    public string AwayTeamName;
    public string AwayTeamCountry;
    /// <summary>
    /// Odds are kept as text; placing a bet parses the chosen side's odd.
    /// </summary>
    public string HomeOdd;
    public string DrawOdd;
    public string AwayOdd;
}

public class SportModel
{
    public int SportId;
    public string SportName;
}

public class TeamModel
{
    public string TeamName;
    public SportModel TeamSport;
}

public class DefaultLeague
{
    public int Id;
    public string LeagueName;
}

public class TeamSearchResult
{
    public TeamModel TeamResult;
    public DefaultLeague TeamLeague;
    public bool IsSelected;
}

/// <summary>
/// A placed bet; the server keeps MatchId as text.
/// </summary>
public class BetModel
{
    public string MatchId;
    public SelectedOddSideEnum Side;
    public double Odd;
    public int Stake;
    public double ToWin;
}

public class LevelDetailsModel
{
    public int MaximumBet;
}

public class PlayerInfoModel
{
    public LevelDetailsModel CurrentLevelDetails = new LevelDetailsModel();
    public List<BetModel> Bets = new List<BetModel>();
    public MainFiltersEnum CurrentMainFilter;
    public List<MatchModel> MatchesFromCurrentFilter = new List<MatchModel>();
}

public class ApplicationModel
{
    public static CultureInfo CurrentCulture = CultureInfo.InvariantCulture;
    public static bool IsOddTypeAmerican;

    /// <summary>
    /// Decimal odds with two decimals, or American odds (+150, -200) when that type is set.
    /// </summary>
    public static string GetOdds(double odd)
    {
        // Decimal format: 2.5 gives "2.50" in the current culture.
        if (!IsOddTypeAmerican)
            return odd.ToString("0.00", CurrentCulture);

        // American format: 2.5 is at least 2, so it gives +(1.5 × 100) = +150; 1.5 gives -(100 /
        // 0.5) = -200.
        return odd >= 2 ? "+" + Math.Round((odd - 1) * 100) : "-" + Math.Round(100 / (odd - 1));
    }
}

public class FaceBookModel
{
    public List<string> SelectedFriends = new List<string>();

    public bool IsSelectedFriends()
    {
        return SelectedFriends.Count > 0;
    }
}

public class UIMessageInfo
{
    public string Message;
    public string YesButtonMessage;
    public string NoButtonMessage;
    /// <summary>
    /// Each button's text is paired with an action.
    /// </summary>
    public Action YesButtonAction;
    public Action NoButtonAction;
}

public class TimeOutForLoader
{
}
