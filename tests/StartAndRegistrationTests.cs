/*
 * Tests for startup and the three login routes. A new scene must reset language and odds format. A
 * guest login asks first: Yes saves, logs in, hides the screen and shows Tapjoy only the first
 * time, while No leaves everything unsaved. The Facebook login asks nothing and shows a loader
 * until the scene runs.
 */
using Assets.Scripts.IOC.Signal;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class StartAndRegistrationTests : SceneTest
{
    [Fact]
    public void StartShowsFirstStepInEnglishWithDecimalOdds()
    {
        Localization.language = "German";
        ApplicationModel.IsOddTypeAmerican = true;
        // A second scene is built after German and American odds are set, to show that startup
        // forces English and decimal odds.
        var scene = Scene.Build();
        Scene.Run(1);

        Assert.True(Scene.Find(scene, "RegistrationScreen/Screens/Login").gameObject.activeInHierarchy);
        Assert.False(Scene.Find(scene, "RegistrationScreen/Screens/Friends").gameObject.activeSelf);
        Assert.Equal("English", Localization.language);
        Assert.False(ApplicationModel.IsOddTypeAmerican);
    }

    [Fact]
    public void GuestWithYesSavesLogsInHidesScreenAndShowsTapjoyOnce()
    {
        Click(Guest);
        Assert.Equal(Localization.Get("Popup_General_LoginAsGuest"), Text("UILocker/Message/Text"));
        // Yes stores the login button state in the saved JSON and loads the guest's level, whose
        // maximum bet is 500.
        Click("UILocker/Message/Yes");

        Assert.Contains("\"login_button_state\":\"login_button_pressed\"", PlayerPrefs.GetString("PlayerPrefsJSON", ""));
        Assert.Equal(500, Get<PlayerInfoModel>().CurrentLevelDetails.MaximumBet);
        Assert.False(Visible("UILocker/Loader") || Visible("RegistrationScreen"));
        Assert.True(Visible("Tapjoy"));

        Find("Tapjoy").gameObject.SetActive(false);
        // The registration screen is shown again and a second guest login is made. Tapjoy, hidden
        // by hand, must stay hidden.
        Get<RegistrationScreenShowSignal>().Dispatch(true);
        LogInAsGuest();
        Assert.False(Visible("Tapjoy"));
    }

    [Fact]
    public void GuestWithNoHidesLockerAndSavesNothing()
    {
        Click(Guest);
        Click("UILocker/Message/No");

        Assert.False(Visible("UILocker/Message") || Visible("UILocker/Loader"));
        Assert.Equal("", PlayerPrefs.GetString("PlayerPrefsJSON", ""));
        // No login took place, so the level details keep their default maximum bet of 0.
        Assert.Equal(0, Get<PlayerInfoModel>().CurrentLevelDetails.MaximumBet);
    }

    [Fact]
    public void FacebookLogsInWithoutQuestion()
    {
        Find("RegistrationScreen/Screens/Login/Facebook").gameObject.SendMessage("OnClick");
        // The loader text is checked before the scene runs, while the login is still pending.
        Assert.Equal(Localization.Get("Loader_Logging_As_Facebook"), Text("UILocker/Loader/Label"));
        Scene.Run(1);

        Assert.True(FB.IsLoggedIn);
        Assert.False(Visible("RegistrationScreen"));
        Assert.Equal(2, Find(Table).childCount);
    }
}
