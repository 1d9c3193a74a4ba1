/*
 * Logs in on the server, either as a guest or after an SDK login. When the server answers, it
 * copies the player's level and bets into the model. It then dispatches, in order: login handled,
 * player info done, hide loader, close registration, and main filter None.
 */
using System.Collections.Generic;
using Assets.Scripts.IOC.Signal;
using Facebook.Unity;
using LitJson;
using strange.extensions.command.impl;

/// <summary>
/// Logs in to the game server; the answer fills the player and opens the lobby.
/// </summary>
public abstract class LoginCommand : Command
{
    [Inject]
    public ServerAzure ServerAzure { get; set; }

    [Inject]
    public PlayerInfoModel PlayerInfoModel { get; set; }

    [Inject]
    public LogInLogOutHandlerSignal LogInLogOutHandlerSignal { get; set; }

    [Inject]
    public GetPlayerInfoDoneSignal GetPlayerInfoDoneSignal { get; set; }

    [Inject]
    public HideUILoaderSignal HideUILoaderSignal { get; set; }

    [Inject]
    public RegistrationScreenShowSignal RegistrationScreenShowSignal { get; set; }

    [Inject]
    public MainFilterClickedSignal MainFilterClickedSignal { get; set; }

    protected void LogIn(string kind, string userId)
    {
        ServerAzure.Login(kind, userId, (hub, originalMessage, result) =>
        {
            // The result goes back through JSON to map onto PlayerInfoModel; only level and bets
            // are copied, so the injected instance is updated in place, not replaced.
            var player = JsonMapper.ToObject<PlayerInfoModel>(JsonMapper.ToJson(result.ReturnValue));
            PlayerInfoModel.CurrentLevelDetails = player.CurrentLevelDetails;
            PlayerInfoModel.Bets = player.Bets;

            LogInLogOutHandlerSignal.Dispatch(kind);
            GetPlayerInfoDoneSignal.Dispatch();
            HideUILoaderSignal.Dispatch();
            RegistrationScreenShowSignal.Dispatch(false);
            MainFilterClickedSignal.Dispatch(MainFiltersEnum.None);
        });
    }
}

public class RegistrationGuestCommand : LoginCommand
{
    public override void Execute()
    {
        // A guest logs in with a null user id.
        LogIn("Guest", null);
    }
}

public class RegistrationFacebookCommand : LoginCommand
{
    public override void Execute()
    {
        // The server login starts only in the SDK callback, using that login's user id.
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result => LogIn("Facebook", result.AccessToken.UserId));
    }
}
