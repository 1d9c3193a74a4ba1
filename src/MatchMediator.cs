/*
 * Connects a match row to the player's bets and to the server. FillData pairs a match with the
 * player's bet on it. A confirmed stake is sent with the chosen side's odd parsed from text, and
 * the answer is stored and shown.
 */
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using LitJson;
using strange.extensions.mediation.impl;

public class MatchMediator : Mediator
{
    [Inject]
    public MatchView View { get; set; }

    [Inject]
    public PlayerInfoModel PlayerInfoModel { get; set; }

    [Inject]
    public ServerAzure ServerAzure { get; set; }

    public override void OnRegister()
    {
        View.Init(PlayerInfoModel);
        View.ConfirmBet.AddListener(PlaceBet);
    }

    public override void OnRemove()
    {
        View.ConfirmBet.RemoveListener(PlaceBet);
    }

    /// <summary>
    /// A match the player has bet on shows the bet; any other shows the sides to choose from.
    /// </summary>
    public void FillData(MatchModel match)
    {
        // Bet MatchId is text, so match 42 compares as "42"; Find gives null when nothing matches,
        // which makes the view show the sides.
        View.FillData(match, PlayerInfoModel.Bets.Find(b => b.MatchId == match.MatchId.ToString()));
    }

    private void PlaceBet()
    {
        ServerAzure.PlaceBet(View.Match.MatchId, View.BetSide, double.Parse(View.OddOf(View.BetSide)), View.BetAmount, PlaceBetCallback);
    }

    private void PlaceBetCallback(Hub hub, ClientMessage originalMessage, ResultMessage result)
    {
        var bet = JsonMapper.ToObject<BetModel>(JsonMapper.ToJson(result.ReturnValue));
        PlayerInfoModel.Bets.Add(bet);
        View.ShowBet(bet);
    }
}
