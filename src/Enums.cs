/// <summary>
/// Enums shared by views, models and requests. Their names matter where code turns them into text,
/// as filter button names and as request fields.
/// </summary>
public enum MainFiltersEnum { None, Live, Upcoming, MyBets }

public enum MatchStatusEnum { Not_Started, Live, Ended }

public enum MatchTypeEnum { Virtual }

public enum GetMatchesByFilterMatchStatusEnum { All, Not_Started, Live }

public enum GetMatchesByFilterType { All, SportModel }

public enum UILockerState { Loader, WithTwoButtons }

/// <summary>
/// Names of the pools bound in GameContext.
/// </summary>
public enum PoolConstants { INITSCREEN_SPORTBUTTON, INITSCREEN_LEAGUEBUTTON }

public static class Local
{
    public enum Languages { English }
}

namespace Shared.SportEvents
{
    public enum SelectedOddSideEnum { Home, Draw, Away }
}
