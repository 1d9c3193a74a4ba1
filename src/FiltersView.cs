/*
 * Wires the three main filter buttons and creates one button per listed sport under the Sports
 * child; each click raises a view signal carrying its filter or sport. Init needs the named
 * children, Sports and the prefab to be in place first.
 */
using System.Collections.Generic;
using ChildComponentGetter;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// Main filter buttons, and a button for each sport of the list.
/// </summary>
public class FiltersView : View
{
    public List<SportModel> Sports = new List<SportModel>();
    public GameObject SportButtonPrefab;

    internal Signal<MainFiltersEnum> MainFilterClick = new Signal<MainFiltersEnum>();
    internal Signal<SportModel> SportClick = new Signal<SportModel>();

    internal void Init()
    {
        foreach (var filter in new[] { MainFiltersEnum.Live, MainFiltersEnum.Upcoming, MainFiltersEnum.MyBets })
        {
            // A copy made on each pass, so each lambda dispatches its own filter.
            var type = filter;
            EventDelegate.Add(this.GetComponentFromChild<UIButton>(type.ToString()).onClick, () => MainFilterClick.Dispatch(type));
        }

        var grid = transform.FindChild("Sports").gameObject;
        foreach (var sport in Sports)
        {
            var model = sport;
            var button = NGUITools.AddChild(grid, SportButtonPrefab);
            // Naming the copy after the sport makes it reachable by name, as in
            // Filters/Sports/Soccer.
            button.name = sport.SportName;
            button.GetComponentInChildren<UILabel>().text = sport.SportName;
            EventDelegate.Add(button.GetComponent<UIButton>().onClick, () => SportClick.Dispatch(model));
        }
    }
}
