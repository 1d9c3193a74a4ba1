using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

/// <summary>
/// Class that contain properties of league button in "League" window of registration screen
/// </summary>

public class LeagueButtonView : View
{
    /// <summary>
    /// Signal about clicking on button
    /// </summary>
    internal Signal ClickSignal = new Signal();
    /// <summary>
    /// Label with league name
    /// </summary>
    private UILabel _label;

    private UILabel _arrow;

    private UISprite _icon;

    /// <summary>
    /// Grid of teams in league
    /// </summary>
    /// <returns>Position and parent</returns>
    internal Transform TeamsGrid {
        get {
            return _grid.transform;
        }
    }
    /// <summary>
    /// List of teams in league
    /// </summary>
    internal List<TeamSearchResult> TeamsData {
        get;
        private set;
    }
    /// <summary>
    /// Size in world space of all needed elements (this league + teams for it)
    /// </summary>
    internal float SizeOfElements {
        get;
        private set;
    }

    UIButton _button;
    UITable _grid;

    void Awake()
    {
        _button = GetComponent<UIButton>();        
        _label = transform.FindChild("Label").GetComponent<UILabel>();
        _arrow = transform.FindChild("Arrow").GetComponent<UILabel>();
        _icon = transform.FindChild("Icon").GetComponent<UISprite>();
        _grid = transform.FindChild("Grid").GetComponent<UITable>();
        EventDelegate.Add(_button.onClick, () => ClickSignal.Dispatch());
    }

    /// <summary>
    /// Repositioning table grid
    /// </summary>
    internal void Reposition()
    {
        _grid.repositionNow = true;
    }
    /// <summary>
    /// Setup of league button and league metrics
    /// </summary>
    internal void SetupButton(List<TeamSearchResult> teams)
    {
        // Copies the list so later changes to the caller's list do not alter the teams this button
        // shows; the list must not be empty, since element 0 supplies the icon and label.
        TeamsData = new List<TeamSearchResult>(teams);

        // The sprite name is built from the sport id with a "_sport" suffix, so an atlas sprite
        // with that exact name is needed.
        _icon.spriteName = teams[0].TeamResult.TeamSport.SportId +"_sport";
        _label.text = teams[0].TeamLeague.LeagueName.ToUpper();
    }
    float heightOfElement;
    /// <summary>
    /// Setup of height of single team
    /// </summary>
    internal void SetHeightOfElement(float value)
    {
        heightOfElement = value;
    }
    /// <summary>
    /// Calculate size of all needed elements for this source in prefab of league content
    /// </summary>
    internal void CalculateSizeOfElements()
    {
        // Every team row counts its padding above and below.
        float teamElementWithPadding = heightOfElement + _grid.padding.y * 2;
        float sizeOfThisButton = this.GetComponent<UIWidget>().height;
        // Example: rows of 40 with padding 5 and 3 teams, plus a 60 button, give 50*3 + 10 + 60 =
        // 220. SetHeightOfElement must be called first, or rows count as zero height.
        SizeOfElements = teamElementWithPadding * TeamsData.Count + _grid.padding.y * 2 + sizeOfThisButton;
    }
    /// <summary>
    /// Setup of button for team in league
    /// </summary>
    internal void SetupTeamItem(GameObject teamObj, TeamModel teamData)
    {
        UILabel nameOfTeam = teamObj.GetComponentInChildren<UILabel>();
        UIToggle toggle = teamObj.GetComponentInChildren<UIToggle>();
        // Pooled team objects keep old handlers, so they are cleared before one new handler is
        // added; otherwise one click would update several leagues.
        if(toggle.onChange.Count > 0)
            toggle.onChange.Clear();
        EventDelegate.Add(toggle.onChange, () => SetItemOfToggleArray(toggle.transform, toggle.value));
        nameOfTeam.text = teamData.TeamName;
    }

    /// <summary>
    /// Set arrow direction
    /// </summary>
    internal void SetArrow(bool opened) {
        _arrow.text = (opened) ? "<":">";
    }

    /// <summary>
    /// Initialization of toggles after open of league list with favourites of user
    /// </summary>
    internal void InitToggles() {
        // Toggle i matches TeamsData[i] by order, so the grid children must stay in the same order
        // as the data and must not outnumber it.
        for(int i = 0; i < TeamsGrid.childCount; i++) {
            UIToggle toggle = TeamsGrid.GetChild(i).GetComponent<UIToggle>();
            toggle.value = TeamsData[i].IsSelected;
        }
    }

    private void SetItemOfToggleArray(Transform toggleTransform, bool value) {
        // The sibling index is the index into TeamsData, so reordering the grid children would
        // mark the wrong team.
        int position = toggleTransform.GetSiblingIndex();
        TeamsData[position].IsSelected = value;
    }
}
