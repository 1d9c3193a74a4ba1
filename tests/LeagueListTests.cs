/*
 * Tests for the league list on the login step of a freshly built scene. League is the path to the
 * first league row. Clicking the row toggles a grid of team toggles below it and moves the rows
 * that follow. The chosen teams are handed on as favourites when the registration screen closes.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.IOC.Signal;
using Xunit;

public class LeagueListTests : SceneTest
{
    const string League = "RegistrationScreen/Screens/Login/Leagues/0";

    [Fact]
    public void LeaguesStackByOpenSizeOrButtonHeight()
    {
        Assert.Equal("PREMIER LEAGUE", Text(League + "/Label"));
        Assert.Equal("1_sport", Find(League + "/Icon").GetComponent<UISprite>().spriteName);
        // Closed, the second row sits 60 below the first, one button height.
        Assert.Equal(-60, Find("RegistrationScreen/Screens/Login/Leagues/1").localPosition.y);

        Click(League);
        Assert.Equal(3, Find(League + "/Grid").childCount);
        Assert.Equal("<", Text(League + "/Arrow"));
        // Opened with three teams, the first row takes more room, and the second row drops from
        // -60 to -220.
        Assert.Equal(-220, Find("RegistrationScreen/Screens/Login/Leagues/1").localPosition.y);

        Click(League);
        Assert.Equal(0, Find(League + "/Grid").childCount);
        // Closing clears the grid and restores the single button height.
        Assert.Equal(-60, Find("RegistrationScreen/Screens/Login/Leagues/1").localPosition.y);
    }

    [Fact]
    public void SelectionIsKeptAndHandedOnAtHide()
    {
        Click(League);
        Click(League + "/Grid/0");
        // Teams 0 and 2 are ticked, and the close and reopen on the next two clicks must not lose
        // them.
        Click(League + "/Grid/2");
        Click(League);
        Click(League);
        Assert.True(Find(League + "/Grid/2").GetComponent<UIToggle>().value);
        Assert.False(Find(League + "/Grid/1").GetComponent<UIToggle>().value);

        List<TeamSearchResult> favourites = null;
        Get<SetupFavoritesSignal>().AddListener(teams => favourites = teams);
        Click("RegistrationScreen/Close");

        Assert.False(Visible("RegistrationScreen"));
        // The two ticked rows come out in grid order as Arsenal and Liverpool, once the screen is
        // hidden.
        Assert.Equal(new[] { "Arsenal", "Liverpool" }, favourites.Select(t => t.TeamResult.TeamName));
    }
}
