/*
 * Drives the 1X2 pick panel for a match. The constructor caches widgets and records the draw
 * button's resting position. FillData fills flags, abbreviated and full names and odds, then
 * installs click handlers that report the chosen side to the passed MatchView and restyle the
 * buttons. A pick enables Confirm, enlarges the chosen side's name and odd, and shrinks and shifts
 * the draw button; Deselect undoes all of it. Raw odds are stored so UpdateOddsType can reformat
 * the labels later without reparsing them.
 */
using UnityEngine;
using ChildComponentGetter;
using StringExt;
using Helpers;
using Shared.SportEvents;

internal class MatchBetInTeamView
{
    // Components
    private UISprite homeFlag;
    private UISprite awayFlag;

    private UIButton DrawTeamButton;
    private UIButton AwayTeamButton;
    private UIButton HomeTeamButton;

    private UIButton ConfirmButton;

    private UILabel DrawTeamOddLabel;
    private UISprite DrawTeamNameSprite;

    // 1X2 Label
    private UILabel HomeTeamNameLabel;
    private UILabel HomeTeamOddLabel;

    private UILabel AwayTeamNameLabel;
    private UILabel AwayTeamOddLabel;

    // Live Detailed Label
    private UILabel HomeFullNameLabel;
    private UILabel AwayFullNameLabel;

    private UILabel ConfirmButtonArrow;

    private GameObject drawActive;
    private GameObject homeActive;
    private GameObject awayActive;
    private GameObject marketName;

    //value saved in case of changing odds type between ods' types in odd = 0 
    //and when pressing another betbox that has odd other than 0, the view is updated with correct value
    private double origHomeOdd;
    private double origDrawOdd;
    private double origAwayOdd;

    private GameObject line;
    private GameObject lines;

    // Constants
    private Color oddDefaultColor = ColorConvertor.RGBFromString("#262626FF");

    private Transform baseTransform;
    private const int homeWidthWithoutDraw = 158;
    private const int awayWidthWithoutDraw = 184;

    /// <summary>
    /// Resting local position of the draw button, captured once in GetComponents; every reset and
    /// offset is relative to it.
    /// </summary>
    Vector3 drawPosition = Vector3.zero;
    /// <summary>
    /// Vertical shift applied to the shrunken draw button: up 6 units when Away is picked, down 6
    /// when Home is picked.
    /// </summary>
    Vector3 drawOffset = new Vector3(0, 6, 0);

    public MatchBetInTeamView(Transform panel)
    {
        GetComponents(panel);
    }

    public void SetConfirmButtonState(bool active)
    {
        // Toggles only the collider, which governs whether NGUI delivers clicks; the dimmed look
        // from isEnabled and the arrow alpha stay as Deselect or a pick set them.
        ConfirmButton.GetComponent<BoxCollider>().enabled = active;
    }

    private void GetComponents(Transform panel)
    {
        baseTransform = panel;

        homeFlag = panel.FindChild("Home").GetChild(0).GetComponent<UISprite>();
        awayFlag = panel.FindChild("Away").GetChild(0).GetComponent<UISprite>();


        marketName = panel.FindChild("MarketName").gameObject;

        DrawTeamButton = panel.GetComponentFromChild<UIButton>("Draw");
        AwayTeamButton = panel.GetComponentFromChild<UIButton>("Away");
        HomeTeamButton = panel.GetComponentFromChild<UIButton>("Home");
        ConfirmButton = panel.GetComponentFromChild<UIButton>("Confirm");

        ConfirmButtonArrow = ConfirmButton.GetComponentFromChild<UILabel>("Arrow");

        DrawTeamOddLabel = DrawTeamButton.GetComponentFromChild<UILabel>("Odd");
        DrawTeamNameSprite = DrawTeamButton.GetComponentFromChild<UISprite>("Name");
        drawActive = DrawTeamButton.transform.FindChild("Active").gameObject;

        HomeTeamNameLabel = HomeTeamButton.GetComponentFromChild<UILabel>("Name");
        HomeTeamOddLabel = HomeTeamButton.GetComponentFromChild<UILabel>("Odd");
        homeActive = HomeTeamButton.transform.FindChild("Active").gameObject;

        AwayTeamNameLabel = AwayTeamButton.GetComponentFromChild<UILabel>("Name");
        AwayTeamOddLabel = AwayTeamButton.GetComponentFromChild<UILabel>("Odd");

        awayActive = AwayTeamButton.transform.FindChild("Active").gameObject;

        HomeFullNameLabel = HomeTeamButton.GetComponentFromChild<UILabel>("HomeName");
        AwayFullNameLabel = AwayTeamButton.GetComponentFromChild<UILabel>("AwayName");

        line = panel.FindChild("Line").gameObject;
        lines = panel.FindChild("Lines").gameObject;

        // Must be read before Deselect, which moves the draw button back to this stored position.
        drawPosition = DrawTeamButton.transform.localPosition;
        Deselect();
    }

    internal void FillData(MatchView matchView, string drawOdd, string drawName, string homeOdd, string homeName,
        string homeCountry, string awayOdd, string awayName, string awayCountry, string sportType)
    {
        homeFlag.spriteName = MatchView.CheckFlagForInternational(homeFlag, homeCountry);
        awayFlag.spriteName = MatchView.CheckFlagForInternational(awayFlag, awayCountry);

        DrawTeamOddLabel.text = drawOdd;

        // Short button labels use the first letter of each word, so "Real Madrid" becomes "RM",
        // while the full name goes to the separate label that is enlarged on selection.
        HomeTeamNameLabel.text = homeName.GetAbbreviation();
        HomeFullNameLabel.text = homeName;
        HomeTeamOddLabel.text = homeOdd;

        AwayTeamNameLabel.text = awayName.GetAbbreviation();
        AwayFullNameLabel.text = awayName;
        AwayTeamOddLabel.text = awayOdd;

        // Raw odds are parsed before the basketball branch replaces drawOdd, so origDrawOdd keeps
        // the given value even when the draw button is hidden.
        origAwayOdd = double.Parse(awayOdd);
        origDrawOdd = double.Parse(drawOdd);
        origHomeOdd = double.Parse(homeOdd);

        if (sportType.Equals("Basketball"))
        {
            drawOdd = "0";
            UpdateDrawOption(drawOdd);
        }
        else
        {
            UpdateDrawOption(drawOdd);
        }

        // Overwrites the raw odd strings just written to the labels with their formatted values.
        UpdateOddsType();
        // Clears any pick left from earlier data, so a new match starts with no side chosen and
        // Confirm disabled.
        Deselect();

        // EventDelegate.Set replaces the previous handler list, so calling FillData again for
        // another match does not stack handlers; each closure captures the matchView passed here.
        EventDelegate.Set(DrawTeamButton.onClick, delegate
        {
            ConfirmButton.isEnabled = true;
            ConfirmButtonArrow.alpha = 1;
            matchView.SetBetSide(SelectedOddSideEnum.Draw); 
            drawActive.SetActive(true);
            awayActive.SetActive(false);
            homeActive.SetActive(false);

            AwayFullNameLabel.transform.localScale = Vector3.one;
            AwayTeamOddLabel.transform.localScale = Vector3.one;
            HomeFullNameLabel.transform.localScale = Vector3.one;
            HomeTeamOddLabel.transform.localScale = Vector3.one;

            // Picking draw restores the draw button to full size at its resting position.
            DrawTeamButton.transform.localScale = Vector3.one;
            DrawTeamButton.transform.localPosition = drawPosition;
        });
        EventDelegate.Set(AwayTeamButton.onClick, delegate
        {
            ConfirmButton.isEnabled = true;
            ConfirmButtonArrow.alpha = 1;
            matchView.SetBetSide(SelectedOddSideEnum.Away);
            drawActive.SetActive(false);
            awayActive.SetActive(true);
            homeActive.SetActive(false);

            AwayFullNameLabel.transform.localScale = 1.2f * Vector3.one;
            AwayTeamOddLabel.transform.localScale = 1.3f * Vector3.one;
            HomeFullNameLabel.transform.localScale = Vector3.one;
            HomeTeamOddLabel.transform.localScale = Vector3.one;

            // The unchosen draw option shrinks to 80% and is shifted up by drawOffset; if
            // drawPosition were (0,0,0) it would move to (0,6,0).
            DrawTeamButton.transform.localScale = 0.8f * Vector3.one;
            DrawTeamButton.transform.localPosition = drawPosition + drawOffset;
        });
        EventDelegate.Set(HomeTeamButton.onClick, delegate
        {
            ConfirmButton.isEnabled = true;
            ConfirmButtonArrow.alpha = 1;
            matchView.SetBetSide(SelectedOddSideEnum.Home);
            drawActive.SetActive(false);
            awayActive.SetActive(false);
            homeActive.SetActive(true);

            HomeFullNameLabel.transform.localScale = 1.2f * Vector3.one;
            HomeTeamOddLabel.transform.localScale = 1.3f * Vector3.one;
            AwayFullNameLabel.transform.localScale = Vector3.one;
            AwayTeamOddLabel.transform.localScale = Vector3.one;

            DrawTeamButton.transform.localScale = 0.8f * Vector3.one;
            DrawTeamButton.transform.localPosition = drawPosition - drawOffset;
        });

        EventDelegate.Set(ConfirmButton.onClick, delegate
        {
            matchView.BetInClick();
        });
    }

    /// <summary>
    /// Hides the draw button only when the odd string is exactly "0" or "0.0"; any other text,
    /// including other spellings of zero, leaves it shown.
    /// </summary>
    private void UpdateDrawOption(string drawOdd)
    {
        if (drawOdd == "0" || drawOdd == "0.0")
        {
            DrawTeamButton.gameObject.SetActive(false);
        }
        else
        {
            DrawTeamButton.gameObject.SetActive(true);
        }
    }

    internal void Deselect()
    {
        drawActive.SetActive(false);
        awayActive.SetActive(false);
        homeActive.SetActive(false);

        AwayFullNameLabel.transform.localScale = Vector3.one;
        AwayTeamOddLabel.transform.localScale = Vector3.one;
        HomeFullNameLabel.transform.localScale = Vector3.one;
        HomeTeamOddLabel.transform.localScale = Vector3.one;
        DrawTeamButton.transform.localScale = Vector3.one;
        DrawTeamButton.transform.localPosition = drawPosition;

        // Confirm stays disabled, with its arrow at 15% opacity, until one of the three buttons is
        // clicked.
        ConfirmButton.isEnabled = false;
        ConfirmButtonArrow.alpha = 0.15f;
    }

    /// <summary>
    /// Reformats from the stored raw odds through ApplicationModel.GetOdds, so it can be called
    /// whenever the odds display type changes after FillData.
    /// </summary>
    internal void UpdateOddsType()
    {
        DrawTeamOddLabel.text = ApplicationModel.GetOdds(origDrawOdd);
        HomeTeamOddLabel.text = ApplicationModel.GetOdds(origHomeOdd);
        AwayTeamOddLabel.text = ApplicationModel.GetOdds(origAwayOdd);
    }
}
