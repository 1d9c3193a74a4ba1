/*
 * Tests for the match table after a guest login. They read home team names row by row under Table,
 * and they send filter signals straight through the injection binder. One test feeds the mediator
 * an answer that arrives late, and one checks that odds updates stop once the list object is
 * destroyed.
 */
using System.Linq;
using Assets.Scripts.IOC.Signal;
using BestHTTP.SignalR.Hubs;
using UnityEngine;
using Xunit;

public class MatchListTests : SceneTest
{
    /// <summary>
    /// Row i's home name is read from path Table/i/BetInTeam/Home/HomeName, for every row currently
    /// in the table.
    /// </summary>
    string[] HomeNames()
    {
        var table = Find(Table);
        return Enumerable.Range(0, table.childCount).Select(i => Text(Table + "/" + i + "/BetInTeam/Home/HomeName")).ToArray();
    }

    [Fact]
    public void LiveListsLiveMatchesByDateWithoutEnded()
    {
        LogInAsGuest();

        Assert.Equal(new[] { "Boston Celtics", "Real Madrid CF" }, HomeNames());
        // The model holds three matches while the table shows two, because the ended match is
        // filtered out of the display only.
        Assert.Equal(3, Get<PlayerInfoModel>().MatchesFromCurrentFilter.Count);
        Assert.Equal(MainFiltersEnum.Live, Get<PlayerInfoModel>().CurrentMainFilter);
    }

    [Fact]
    public void MyBetsKeepsOnlyMatchesThePlayerBetOn()
    {
        LogInAsGuest();
        Click("Filters/MyBets");

        // Of the guest's matches only the one carrying a bet remains. Its row shows the placed
        // bet, stake 100 on FC Bayern, in place of the betting buttons.
        Assert.Equal(1, Find(Table).childCount);
        Assert.True(Visible(Table + "/0/BetOut"));
        Assert.Equal("FC Bayern", Text(Table + "/0/BetOut/0/TeamName"));
        Assert.Equal("100", Text(Table + "/0/BetOut/0/BetInfo/StakeValue"));
    }

    [Fact]
    public void StaleAnswerIsDropped()
    {
        LogInAsGuest();
        int filled = 0;
        Get<UpdateOddsAnimationFirstTimeSignal>().AddListener(() => filled++);

        Get<MainFilterClickedSignal>().Dispatch(MainFiltersEnum.Upcoming);
        Get<MainFilterClickedSignal>().Dispatch(MainFiltersEnum.Live);
        // Two filter changes are dispatched before the scene runs. Only the answer to the last
        // one, Live, fills the table, and the fill signal fires once.
        Scene.Run(1);

        Assert.Equal(1, filled);
        Assert.Equal(new[] { "Boston Celtics", "Real Madrid CF" }, HomeNames());
        Assert.False(Visible("UILocker/Loader"));

        // An older request's answer arriving after the newer one leaves the list as it is.
        var mediator = Find("Matches").GetComponent<MatchesContainerMediator>();
        // An empty request is sent with the mediator's GetMatchesCallback as its handler, bound by
        // name. This makes an answer that belongs to no current request.
        Get<ServerAzure>().GetMatchesByFilter(new GetMatchesByFilterRequest(), (OnMethodResultDelegate)System.Delegate.CreateDelegate(typeof(OnMethodResultDelegate), mediator, "GetMatchesCallback"));
        Scene.Run(1);
        // The table keeps the two Live rows, so the unmatched answer was ignored.
        Assert.Equal(2, Find(Table).childCount);

        // An answer pending at login is dropped.
        Get<MainFilterClickedSignal>().Dispatch(MainFiltersEnum.Upcoming);
        Get<LogInLogOutHandlerSignal>().Dispatch("Guest");
        Scene.Run(1);
        // Login is dispatched while an Upcoming request is still pending. The table ends empty, so
        // that pending answer is not shown.
        Assert.Equal(0, Find(Table).childCount);
    }

    [Fact]
    public void EmptyListTextDependsOnFilter()
    {
        LogInAsGuest();
        Click("Filters/Sports/Tennis");
        // Tennis under Live has no matches, so the Live-specific empty text is shown.
        Assert.Equal(Localization.Get("NoMatches_Live"), Text("Matches/NoMatches"));

        Click("Filters/MyBets");
        Assert.Equal(Localization.Get("NoMatches_MyBets"), Text("Matches/NoMatches"));
        Assert.True(Visible("Stream/Soccer"));
        Assert.Equal(Localization.Get("Stream_NoStream"), Text("Stream/Message/Label"));

        Click("Filters/Sports/Basketball");
        Click("Filters/Upcoming");
        // Basketball under Upcoming also has no rows, but for this filter the empty text is blank.
        Assert.Equal("", Text("Matches/NoMatches"));
        Assert.Equal(0, Find(Table).childCount);
    }

    [Fact]
    public void OddsUpdatesReachCarouselOnlyWhileListIsRegistered()
    {
        int updates = 0;
        Get<UpdateOddsAnimationOnCarouselSignal>().AddListener(() => updates++);
        Get<MatchOddsUpdatedSignal>().Dispatch();
        Assert.Equal(1, updates);

        // Destroying the list object must detach its listener, so a second odds update no longer
        // reaches the carousel.
        Object.Destroy(Find("Matches").gameObject);
        Get<MatchOddsUpdatedSignal>().Dispatch();
        Assert.Equal(1, updates);
    }
}
