/*
 * Tests for betting on one match row, the second in the table, after a guest login. OpenStake
 * walks the steps a player takes: pick a side, confirm it, then confirm the amount choice to reach
 * the stake slider. The tests move the slider and check the amount text, the placed bet row and
 * the model's bet list.
 */
using UnityEngine;
using Xunit;

public class MatchRowTests : SceneTest
{
    const string Row = Table + "/1";
    const string Stake = Row + "/BetInAmount/Amount";
    const string Slider = Stake + "/AmountSlider/Slider";

    void OpenStake(string side)
    {
        // The guest starts with one existing bet, which is why counts below expect one more than
        // the bets placed here.
        LogInAsGuest();
        Click(Row + "/BetInTeam/" + side);
        Click(Row + "/BetInTeam/Confirm");
        Click(Row + "/BetInAmount/ChooseAmount/ConfirmButton");
    }

    [Fact]
    public void HomeSideStakeAndPlacedBet()
    {
        OpenStake("Home");
        Assert.False(Visible(Table + "/0/BetInTeam/Draw"));
        // The picked side's odd is enlarged to 1.3 times its normal size.
        Assert.Equal(1.3f * Vector3.one, Find(Row + "/BetInTeam/Home/Odd").localScale);
        Assert.Equal("Real Madrid CF", Text(Stake + "/Team/Name"));
        Assert.Equal("Spain", Find(Stake + "/Team/Flag").GetComponent<UISprite>().spriteName);

        Slide(Slider, 0.37f);
        // The guest's maximum bet is 500, and slider 0.37 shows a stake of 180.
        Assert.Equal("180", Text(Stake + "/AmountSlider/Amount"));
        Click(Stake + "/Confirm");

        // To win is the stake times the odds: 180 × 1.85 = 333.00.
        Assert.Equal("333.00", Text(Row + "/BetOut/0/BetInfo/ToWinValue"));
        Assert.Equal("(1.85)", Text(Row + "/BetOut/0/Odds/OrigOdd"));
        Assert.Equal(2, Get<PlayerInfoModel>().Bets.Count);
    }

    [Fact]
    public void DrawRestoresButtonAndShowsBothNames()
    {
        LogInAsGuest();
        var draw = Find(Row + "/BetInTeam/Draw");
        var position = draw.localPosition;
        Click(Row + "/BetInTeam/Home");
        // Picking Home lowers the Draw button by 6. Picking Draw itself moves it back and resets
        // its scale to 1.
        Assert.Equal(position - new Vector3(0, 6, 0), draw.localPosition);
        Click(Row + "/BetInTeam/Draw");
        Assert.Equal(position, draw.localPosition);
        Assert.Equal(Vector3.one, draw.localScale);

        Click(Row + "/BetInTeam/Confirm");
        Assert.Equal("X", Text(Stake + "/Team/Name"));
        // A draw bet has no single team, so the stake shows "X" and names both teams in the draw
        // text.
        Assert.Equal("Real Madrid CF vs Manchester United", Text(Stake + "/DrawText"));
        Slide(Slider, 1);
        Click(Stake + "/Confirm");
        Assert.Equal("Real Madrid CF vs Manchester United", Text(Row + "/BetOut/0/TeamName"));
    }

    [Fact]
    public void ZeroStakeCannotBePlaced()
    {
        OpenStake("Away");
        Slide(Slider, 0.5f);
        // The slider goes to 0.5 and then back to 0, so the stake ends at zero after a nonzero
        // value.
        Slide(Slider, 0);
        Click(Stake + "/Confirm");

        Assert.True(Visible(Stake + "/ChooseLabel"));
        // Nothing is added: the prompt to choose an amount shows, and only the guest's earlier bet
        // remains.
        Assert.Single(Get<PlayerInfoModel>().Bets);
    }

    [Fact]
    public void StakeWithGroupSeparatorIsPlaced()
    {
        OpenStake("Away");
        Get<PlayerInfoModel>().CurrentLevelDetails.MaximumBet = 5000;
        Slide(Slider, 0.37f);
        // With the maximum raised to 5000, slider 0.37 gives 1850. It is shown with a comma group
        // separator.
        Assert.Equal("1,850", Text(Stake + "/AmountSlider/Amount"));
        Click(Stake + "/Confirm");

        // The separator must not stop the text from being read back as the number 1850.
        Assert.Equal(1850, Get<PlayerInfoModel>().Bets[1].Stake);
    }
}
