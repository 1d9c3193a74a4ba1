/*
 * Tests for the video stream panel, reached through the controller's static Instance. They load a
 * stream address and let the scene run 0.1 for loading to finish. Then they check the loader,
 * texture, sport pictures and message, and how the player reacts to the app being paused and
 * resumed.
 */
using Xunit;

public class StreamTests : SceneTest
{
    VirtualStreamController stream { get { return VirtualStreamController.Instance; } }

    [Fact]
    public void LoadedStreamShowsTextureAndHidesLoader()
    {
        stream.LoadStream("rtsp://localhost/test");
        Assert.True(stream.Loader.activeSelf);
        // Right after the load request the loader is up and no texture is set yet.
        Assert.Null(stream.UITexture.mainTexture);
        Scene.Run(0.1f);

        Assert.False(stream.Loader.activeSelf);
        Assert.NotNull(stream.UITexture.mainTexture);
        Assert.True(stream.UITexture.enabled);
    }

    [Fact]
    public void UnknownSportShowsMessageWithoutPicture()
    {
        stream.LoadStream("rtsp://localhost/test");
        // "Golf" has no picture of its own, so only the message shows; no sport texture, loader or
        // video texture.
        stream.SetStream("Golf", "No video");

        Assert.Equal("No video", stream.MessageLabel.text);
        Assert.True(stream.MessagePart.activeSelf);
        Assert.False(stream.SoccerTexture.activeSelf || stream.BasketballTexture.activeSelf || stream.TennisTexture.activeSelf);
        Assert.False(stream.Loader.activeSelf || stream.UITexture.enabled);
    }

    [Fact]
    public void PauseAndResumeOnlyAReadyPlayer()
    {
        stream.LoadStream("rtsp://localhost/test");
        Scene.Run(0.1f);
        stream.OnApplicationPause(true);
        Assert.False(stream.UniversalMediaPlayer.IsPlaying);
        stream.OnApplicationPause(false);
        Assert.True(stream.UniversalMediaPlayer.IsPlaying);

        // Setting a sport stream leaves the player not ready, so the resume below must not restart
        // playback even after the scene runs.
        stream.SetStream("Soccer", "No video");
        stream.OnApplicationPause(false);
        Scene.Run(0.1f);
        Assert.False(stream.UniversalMediaPlayer.IsPlaying);
    }
}
