/*
 * Controls the video panel for virtual matches. It either plays a stream URL in a media player
 * shown through a texture, or stops playback and shows a message with a sport image. A static
 * Instance set in Awake gives other code access. The texture-created event subscribed in Start
 * hides the loader once video frames exist.
 */
using UnityEngine;

public class VirtualStreamController : MonoBehaviour
{
    #region SerializeFields

    /// <summary>
    /// Set by Awake, so if there are several instances the last one to wake wins.
    /// </summary>
    public static VirtualStreamController Instance;
    public UniversalMediaPlayer UniversalMediaPlayer;
    public UITexture UITexture;
    public GameObject MessagePart;
    public UILabel MessageLabel;
    public GameObject BasketballTexture;
    public GameObject SoccerTexture;
    public GameObject TennisTexture;
    public GameObject Loader;

    #endregion

    #region MonoBehavior

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        UniversalMediaPlayer.AddTextureCreatedEvent(OnPlayerTextureCreated);
    }

    private void OnPlayerTextureCreated(Texture2D videoTexture)
    {
        Loader.SetActive(false);
        UITexture.mainTexture = videoTexture;
    }

    private void OnDestroy()
    {
        UniversalMediaPlayer.RemoveTextureCreatedEvent(OnPlayerTextureCreated);
    }

    #endregion

    public void LoadStream(string url)
    {
        Loader.SetActive(true);
        DisableAllElements();
        UITexture.enabled = true;

        print(url);

        // The loader stays on until the player raises its texture-created event.
        UniversalMediaPlayer.Stop();
        UniversalMediaPlayer.Path = url;
        UniversalMediaPlayer.Play();

    }

    /// <summary>
    /// Unity calls this on pause and on resume, and playback resumes only if the player reports
    /// ready.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause && UniversalMediaPlayer.IsPlaying)
        {
            UniversalMediaPlayer.Pause();
        }
        else if (!pause && UniversalMediaPlayer.IsReady)
        {
            UniversalMediaPlayer.Play();
        }
    }

    /// <summary>
    /// sportType must match a case exactly, and any other value shows only the message.
    /// </summary>
    public void SetStream(string sportType, string message)
    {
        Loader.SetActive(false);
        UniversalMediaPlayer.Stop();
        DisableAllElements();
        MessagePart.SetActive(true);
        MessageLabel.text = message;

        switch (sportType)
        {
            case "Basketball":
                BasketballTexture.SetActive(true);
                break;
            case "Soccer":
                SoccerTexture.SetActive(true);
                break;
            case "Tennis":
                TennisTexture.SetActive(true);
                break;
        }
    }

    private void DisableAllElements()
    {
        UITexture.enabled = false;
        BasketballTexture.SetActive(false);
        SoccerTexture.SetActive(false);
        TennisTexture.SetActive(false);
        MessagePart.SetActive(false);
    }
}
