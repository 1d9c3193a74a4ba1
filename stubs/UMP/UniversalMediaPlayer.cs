// Stand-in for the Universal Media Player component: Play opens the path, and a frame later the
// player is ready and hands on a new video texture.
using System;
using UnityEngine;

public class UniversalMediaPlayer : MonoBehaviour
{
    public string Path;
    Action<Texture2D> textureCreated;
    bool opening;

    public bool IsPlaying { get; private set; }

    public bool IsReady { get; private set; }

    public void AddTextureCreatedEvent(Action<Texture2D> listener) { textureCreated += listener; }

    public void RemoveTextureCreatedEvent(Action<Texture2D> listener) { textureCreated -= listener; }

    public void Play()
    {
        if (IsReady) IsPlaying = true;
        else opening = !string.IsNullOrEmpty(Path);
    }

    public void Pause() { IsPlaying = false; }

    public void Stop() { opening = IsReady = IsPlaying = false; }

    void Update()
    {
        if (!opening) return;
        opening = false;
        IsReady = IsPlaying = true;
        if (textureCreated != null) textureCreated(new Texture2D());
    }
}
