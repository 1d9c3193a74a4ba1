/*
 * Displays the match list. Each match is a prefab added as a child of the table inside the scroll
 * view and filled from its model once its mediator exists. Clearing destroys all of the table's
 * children.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

public class MatchesContainerView : View
{
    public GameObject MatchPrefab;
    public UIScrollView Scroll;
    public UILabel NoMatchesLabel;

    private UITable _grid;

    /// <summary>
    /// Must run before the other methods, which use _grid. After it, every table reposition resets
    /// the scroll view to its start.
    /// </summary>
    internal void Init()
    {
        _grid = Scroll.GetComponentInChildren<UITable>();
        _grid.onReposition += Scroll.ResetPosition;
    }

    internal void Reposition()
    {
        _grid.repositionNow = true;
    }

    internal void ClearMatches()
    {
        var childs = _grid.GetChildList();

        foreach (var child in childs)
        {
            NGUITools.Destroy(child);
        }
    }

    internal void InstantiateMatch(MatchModel matchModel)
    {
        var match = NGUITools.AddChild(_grid.gameObject, MatchPrefab);

        match.transform.localScale = 1.02f * Vector3.one;

        StartCoroutine(SetMatchData(match,matchModel));
    }


    /// <summary>
    /// The row's mediator can appear after the row is created, so this waits a frame and then polls
    /// for it. It stops early if ClearMatches destroyed the row meanwhile.
    /// </summary>
    private IEnumerator SetMatchData(GameObject match, MatchModel matchModel)
    {
        yield return new WaitForEndOfFrame(); 

        // Unity's overloaded == makes a destroyed row equal null, and these checks rely on that.
        if (match == null) yield break;


        var matchMediator = match.GetComponent<MatchMediator>();

        while (matchMediator == null)
        {
            if (match == null) yield break;
            matchMediator = match.GetComponent<MatchMediator>();
            yield return null;
        }

        matchMediator.FillData(matchModel);


    }


    internal void SetNoMatchesLabel(string text)
    {
        NoMatchesLabel.text = text;
    }
}
