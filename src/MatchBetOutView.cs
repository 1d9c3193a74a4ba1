/*
 * Shows a placed bet for cashing out, in two copies of the same layout under the panel's first and
 * second children. FillData writes identical team, odds, stake and win values into both, and
 * Select or Deselect decides which copy is visible. The raw current and original odds are stored
 * so UpdateOddsType can rewrite all four odds labels in the chosen display format.
 */
using UnityEngine;
using ChildComponentGetter;
using StringExt;

internal class MatchBetOutView
{

    // Components
    private UISprite FlagSprite;
    private UILabel TeamName;

    private UILabel CurrentOddLabel;
    private UILabel OriginalOddLabel;

    private UILabel StakeLabel;
    private UILabel ToWinLabel;

    private UIButton BetOutButton;


    // Components
    private UISprite FlagSprite2;
    private UILabel TeamName2;

    private UILabel CurrentOddLabel2;
    private UILabel OriginalOddLabel2;

    private UILabel StakeLabel2;
    private UILabel ToWinLabel2;

    private UIButton BetOutButton2;

    private double origCurrOdd;
    private double origOrigOdd;

    private Transform baseTransform;

    public MatchBetOutView(Transform panel)
    {
        GetComponents(panel);
    }

    private void GetComponents(Transform panel)
    {
        baseTransform = panel;

        // Reuses the panel variable for the first layout, while baseTransform keeps the parent
        // that Select and Deselect toggle between children 0 and 1.
        panel = baseTransform.GetChild(0);

        FlagSprite = panel.GetComponentFromChild<UISprite>("Flag");
        TeamName = panel.GetComponentFromChild<UILabel>("TeamName");

        Transform tform;
        tform = panel.FindChild("Odds");
        CurrentOddLabel = tform.GetComponentFromChild<UILabel>("CurrOdd");
        OriginalOddLabel = tform.GetComponentFromChild<UILabel>("OrigOdd");

        tform = panel.FindChild("BetInfo");
        StakeLabel = tform.GetComponentFromChild<UILabel>("StakeValue");
        ToWinLabel = tform.GetComponentFromChild<UILabel>("ToWinValue");

        BetOutButton = panel.GetComponentFromChild<UIButton>("BetIn");



        //SECOND
        panel = baseTransform.GetChild(1);

        // The second layout is found the same way under child 1 and needs the same child names as
        // the first.
        FlagSprite2 = panel.GetComponentFromChild<UISprite>("Flag");
        TeamName2 = panel.GetComponentFromChild<UILabel>("TeamName");

        tform = panel.FindChild("Odds");
        CurrentOddLabel2 = tform.GetComponentFromChild<UILabel>("CurrOdd");
        OriginalOddLabel2 = tform.GetComponentFromChild<UILabel>("OrigOdd");

        tform = panel.FindChild("BetInfo");
        StakeLabel2 = tform.GetComponentFromChild<UILabel>("StakeValue");
        ToWinLabel2 = tform.GetComponentFromChild<UILabel>("ToWinValue");

        BetOutButton2 = panel.GetComponentFromChild<UIButton>("BetIn");
    }

    internal void FillData(string countryId, string teamName, string currOdd, string origOdd, string stake, string toWin, string sportType)
    {
        origCurrOdd = double.Parse(currOdd);
        origOrigOdd = double.Parse(origOdd);

        CurrentOddLabel.text = currOdd;
        // The original odd is shown in parentheses beside the current odd; both labels are
        // rewritten by UpdateOddsType at the end.
        OriginalOddLabel.text = "(" + origOdd + ")";
        StakeLabel.text = stake;
        ToWinLabel.text = toWin;

        CurrentOddLabel2.text = currOdd;
        OriginalOddLabel2.text = "(" + origOdd + ")";
        StakeLabel2.text = stake;
        ToWinLabel2.text = toWin;

        TeamName.text = teamName;
        TeamName2.text = teamName;

        // Basketball always shows a flag and uses "United States" regardless of countryId; soccer
        // hides both flags; any other sport keeps whatever enabled state the sprites had and uses
        // countryId.
        if (sportType == "Basketball")
        {
            FlagSprite.enabled = FlagSprite2.enabled = true;
            countryId = "United States";
        }
        else if (sportType == "Soccer")
            FlagSprite.enabled = FlagSprite2.enabled = false;

        FlagSprite.spriteName = MatchView.CheckFlagForInternational(FlagSprite, countryId);
        FlagSprite2.spriteName = MatchView.CheckFlagForInternational(FlagSprite2, countryId);

        UpdateOddsType();
    }

    internal void FillData(string countryId, string homeTeamName, string awayTeamName, string currOdd, string origOdd, string stake, string toWin, string sportType)
    {
        // The home name passes through as the team name, then the flags are hidden and both names
        // are replaced by the localized home-versus-away text.
        FillData(countryId, homeTeamName, currOdd, origOdd, stake, toWin, sportType);
        FlagSprite.enabled = FlagSprite2.enabled = false;
        TeamName.text = TeamName2.text = string.Format(Localization.Get("MatchView_Draw_VS"), homeTeamName, awayTeamName);
    }

    internal void Select()
    {
        // Select shows the second layout and hides the first; Deselect reverses it, so exactly one
        // copy is visible after either call.
        baseTransform.GetChild(0).gameObject.SetActive(false);
        baseTransform.GetChild(1).gameObject.SetActive(true);
    }

    internal void Deselect()
    {
        baseTransform.GetChild(1).gameObject.SetActive(false);
        baseTransform.GetChild(0).gameObject.SetActive(true);
    }

    internal void UpdateOddsType()
    {

        CurrentOddLabel.text = ApplicationModel.GetOdds(origCurrOdd);
        OriginalOddLabel.text = "(" + ApplicationModel.GetOdds(origOrigOdd) + ")";

        CurrentOddLabel2.text = ApplicationModel.GetOdds(origCurrOdd);
        OriginalOddLabel2.text = "(" + ApplicationModel.GetOdds(origOrigOdd) + ")";
    }
}
