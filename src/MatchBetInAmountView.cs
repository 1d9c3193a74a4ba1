/*
 * Drives the bet-amount panel for one chosen outcome. The constructor wires the child widgets.
 * FillData shows the outcome's flag, name and odd, and the slider turns a 0–1 position into a
 * stake in steps of 10, up to the level's maximum bet. The formatted stake lives only in
 * AmountLabel, and getBetAmount parses it back, so the label text is the single source of the
 * amount. UpdateOddsType reformats from the odd saved by FillData, so FillData must run first.
 */
using ChildComponentGetter;
using UnityEngine;
using Helpers;
using System;
using System.Globalization;

internal class MatchBetInAmountView
{
    // Components
    private UISprite FlagSprite;
    private UILabel OddLabel;
    private UILabel NameLabel;

    private UILabel AmountLabel;
    private UISlider AmountSlider;

    private UIButton ConfirmButton;
    private UILabel DrawLabel;
    private GameObject ChooseLabel;

    private PlayerInfoModel PlayerInfoModel;

    /// <summary>
    /// Raw odd parsed in FillData, kept so the odds label can be reformatted when the display type
    /// changes.
    /// </summary>
    private double origOdd;
    private Transform baseTransform;

    public MatchBetInAmountView(Transform panel, PlayerInfoModel playerInfoModel)
    {
        GetComponents(panel);
        PlayerInfoModel = playerInfoModel;
    }

    private void GetComponents(Transform panel)
    {
        baseTransform = panel;

        Transform amount = panel.FindChild("Amount");
        Transform team = amount.FindChild("Team");

        Transform chooseAmountPanel = panel.FindChild("ChooseAmount");
        UIButton Backbutton = chooseAmountPanel.GetComponentFromChild<UIButton>("ConfirmButton");

        FlagSprite = team.GetComponentFromChild<UISprite>("Flag");
        OddLabel = team.GetComponentFromChild<UILabel>("Odd");
        NameLabel = team.GetComponentFromChild<UILabel>("Name");

        Transform SliderPanel = amount.FindChild("AmountSlider");

        AmountLabel = SliderPanel.GetComponentFromChild<UILabel>("Amount");
        AmountSlider = SliderPanel.GetComponentFromChild<UISlider>("Slider");

        ConfirmButton = amount.GetComponentFromChild<UIButton>("Confirm");
        ChooseLabel = amount.FindChild("ChooseLabel").gameObject;

        DrawLabel = amount.GetComponentFromChild<UILabel>("DrawText");

        EventDelegate.Set(AmountSlider.onChange, OnSliderValueChange);

        // The Confirm button of the ChooseAmount panel acts as a back button: it hides that panel
        // and reveals the amount panel, which starts hidden below.
        EventDelegate.Set(Backbutton.onClick, delegate
        {
            chooseAmountPanel.gameObject.SetActive(false);
            amount.gameObject.SetActive(true);
        });

        amount.gameObject.SetActive(false);
    }


    /// <summary>
    /// Parses the label text with the culture and group separators it was formatted with ("N0").
    /// </summary>
    public int getBetAmount
    {
        get { return int.Parse(AmountLabel.text, NumberStyles.Number, ApplicationModel.CurrentCulture); }
    }

    void OnSliderValueChange()
    {
        ChooseLabel.SetActive(AmountSlider.value <= 0);
        ConfirmButton.enabled = AmountSlider.value > 0;
        ConfirmButton.defaultColor = AmountSlider.value > 0 ? Color.white : ConfirmButton.disabledColor;
        // Stake = truncate(|value| × MaximumBet / 10) × 10. For example, value 0.555 with
        // MaximumBet 5000 gives 277.5, truncated to 277, so 2770, shown as "2,770" in a culture
        // that groups with commas.
        AmountLabel.text = ((int)(Math.Truncate(Math.Abs(AmountSlider.value) * PlayerInfoModel.CurrentLevelDetails.MaximumBet / 10f)) * 10).ToString("N0", ApplicationModel.CurrentCulture);
    }

    internal void FillData(string country, string odd, string name)
    {
        OddLabel.text = odd;
        origOdd = double.Parse(odd);
        NameLabel.text = name;
        FlagSprite.spriteName = MatchView.CheckFlagForInternational(FlagSprite, country);
        UpdateOddsType();
        DrawLabel.enabled = false;
    }

    internal void FillData(string country, string odd, string homeName, string awayName)
    {
        // Runs the single-team fill first, which disables DrawLabel, so the enable below must
        // follow it.
        FillData(country, odd, homeName);
        NameLabel.text = "X";
        DrawLabel.text = string.Format(Localization.Get("MatchView_Draw_VS"), homeName, awayName);
        DrawLabel.enabled = true;
    }

    internal void Deselect()
    {
        ChooseLabel.SetActive(true);
        AmountSlider.value = 0;
        AmountLabel.text = ((int)(Math.Truncate(Math.Abs(AmountSlider.value) * PlayerInfoModel.CurrentLevelDetails.MaximumBet / 10f)) * 10).ToString("N0", ApplicationModel.CurrentCulture);
    }

    internal void UpdateOddsType()
    {
        OddLabel.text = ApplicationModel.GetOdds(origOdd);
    }
}
