using strange.extensions.context.impl;
using UnityEngine;

/// <summary>
/// The scene's root: makes the context and holds the prefabs that the pools hand out.
/// </summary>
public class GameRoot : ContextView
{
    public GameObject SportButtonPrefab;
    public GameObject LeagueButtonPrefab;

    void Awake()
    {
        context = new GameContext(this);
    }
}
