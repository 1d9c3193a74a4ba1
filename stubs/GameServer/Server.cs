// Stand-in for the game's SignalR server: answers hub calls from a JSON data file (GAME_SERVER_DATA,
// else server-data.json beside the program) with the decoded JSON.
using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace GameServer
{
    internal class Server
    {
        readonly Hashtable data;

        public Server()
        {
            var path = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
            if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "server-data.json");
            data = MiniJsonExtensions.hashtableFromJson(File.ReadAllText(path));
        }

        ArrayList List(string key) { return (ArrayList)data[key]; }

        Hashtable Player { get { return (Hashtable)data["player"]; } }

        internal object Answer(string method, object[] args)
        {
            switch (method)
            {
                case "GetMatchesByFilter":
                    return Matches(MiniJsonExtensions.hashtableFromJson((string)args[0]));
                case "Login":
                    return Player;
                case "GetDefaultLeagues":
                    return new ArrayList(List("leagues").Cast<Hashtable>().Select(League).ToArray());
                case "GetLeagueTeams":
                    var league = List("leagues").Cast<Hashtable>().First(l => Convert.ToInt32(l["Id"]) == Convert.ToInt32(args[0]));
                    return new ArrayList(((ArrayList)league["Teams"]).Cast<object>().Select(t => new Hashtable { { "TeamResult", t }, { "TeamLeague", League(league) }, { "IsSelected", false } }).ToArray());
                case "PlaceBet":
                    var bet = new Hashtable { { "MatchId", args[0].ToString() }, { "Side", args[1] }, { "Odd", args[2] }, { "Stake", args[3] }, { "ToWin", Convert.ToDouble(args[2]) * Convert.ToInt32(args[3]) } };
                    ((ArrayList)Player["Bets"]).Add(bet);
                    return bet;
            }
            throw new ArgumentException("No hub method " + method);
        }

        static Hashtable League(Hashtable league) { return new Hashtable { { "Id", league["Id"] }, { "LeagueName", league["LeagueName"] } }; }

        /// <summary>
        /// Live: the live matches; Not_Started: status 0; All: all. A SportModel request keeps its sport.
        /// </summary>
        ArrayList Matches(Hashtable request)
        {
            var status = (string)request["MatchStatus"];
            var bySport = (string)request["RequestType"] == "SportModel";
            var sportId = Convert.ToInt32(request["SportId"]);
            return new ArrayList(List("matches").Cast<Hashtable>().Where(m =>
                (status == "All" || status == "Live" && (bool)m["IsLive"] || status == "Not_Started" && Convert.ToInt32(m["Status"]) == 0)
                && (!bySport || Convert.ToInt32(m["SportId"]) == sportId)).ToArray());
        }
    }
}
