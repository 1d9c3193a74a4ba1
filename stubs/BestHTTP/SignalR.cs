// Stand-in for the BestHTTP SignalR client: a hub call goes to the game server stand-in in this
// process, and its answer reaches the callback on a later frame.
using System;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR
{
    public class Connection
    {
        internal readonly GameServer.Server server = new GameServer.Server();

        public Connection(Uri uri, params Hub[] hubs)
        {
            foreach (var hub in hubs) hub.connection = this;
        }

        public void Open() { }
    }
}

namespace BestHTTP.SignalR.Hubs
{
    public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);

    public class Hub
    {
        internal Connection connection;

        public Hub(string name) { }

        public bool Call(string method, OnMethodResultDelegate onResult, params object[] args)
        {
            var message = new ClientMessage(args);
            var result = new ResultMessage { ReturnValue = connection.server.Answer(method, args) };
            UnityEngine.Engine.Post(() => onResult(this, message, result));
            return true;
        }
    }
}

namespace BestHTTP.SignalR.Messages
{
    public class ClientMessage
    {
        public readonly object[] Args;

        public ClientMessage(object[] args) { Args = args; }
    }

    public class ResultMessage
    {
        public object ReturnValue;
    }
}
