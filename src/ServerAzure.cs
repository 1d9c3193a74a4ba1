using System;
using BestHTTP.SignalR;
using BestHTTP.SignalR.Hubs;
using Shared.SportEvents;

/// <summary>
/// The game server's hub. Each answer reaches its callback on a later frame.
/// </summary>
public class ServerAzure
{
    /// <summary>
    /// The game server's address; it points at this machine.
    /// </summary>
    public static string ServerUrl = "http://localhost:5000/signalr";

    private readonly Hub _hub = new Hub("GameHub");
    private readonly Connection _connection;

    public ServerAzure()
    {
        _connection = new Connection(new Uri(ServerUrl), _hub);
        _connection.Open();
    }

    public void GetMatchesByFilter(GetMatchesByFilterRequest request, OnMethodResultDelegate callback)
    {
        _hub.Call("GetMatchesByFilter", callback, request.ToJsonString());
    }

    /// <summary>
    /// Answers the player: level with its maximum bet, and placed bets.
    /// </summary>
    public void Login(string kind, string userId, OnMethodResultDelegate callback)
    {
        _hub.Call("Login", callback, kind, userId);
    }

    public void PlaceBet(int matchId, SelectedOddSideEnum side, double odd, int stake, OnMethodResultDelegate callback)
    {
        _hub.Call("PlaceBet", callback, matchId, (int)side, odd, stake);
    }

    public void GetDefaultLeagues(OnMethodResultDelegate callback)
    {
        _hub.Call("GetDefaultLeagues", callback);
    }

    public void GetLeagueTeams(int leagueId, OnMethodResultDelegate callback)
    {
        _hub.Call("GetLeagueTeams", callback, leagueId);
    }
}
