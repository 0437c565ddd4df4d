// Shared dialog: the yes/no forms that take a price in game currency.
using Common.Models;
using UnityEngine;

public partial class DialogYesNoMediator
{
    [SerializeField] private UISprite mTokenSprite;
    [SerializeField] private UILabel mWarningLabel;

    public void ShowTokenSign(bool _show)
    {
        mTokenSprite.gameObject.SetActive(_show);
    }

    public void ShowWarningText(string _text)
    {
        mWarningLabel.text = _text;
        // The label is switched on here and never hidden in this class, so it stays visible
        // through later Init calls.
        mWarningLabel.gameObject.SetActive(true);
    }

    public void InitYesNo(string _title, string _simpleText, string _complexText, GameCurrency _cost, string _hint,
        bool _showToggle, string _yesLabel = "yes", string _noLabel = "no", bool _useGreenYes = false)
    {
        // Real currency wins: any positive RealBalance is shown on its own, otherwise GameBalance
        // is shown even when it is zero; e.g. real 5 and game 300 shows 5 in real currency.
        bool real = _cost.RealBalance > 0;
        InitYesNo(_title, _simpleText, _complexText, real ? _cost.RealBalance : _cost.GameBalance,
            real ? CostType.RealBalance : CostType.GameBalance, _hint, _showToggle, _yesLabel, _noLabel, _useGreenYes);
    }

    /// <summary>Offers to buy what is missing: yes confirms the purchase.</summary>
    public void InitNotEnoughResource(GameCurrency _missing)
    {
        // The captions buy_button and close are locale keys, turned into text by the main
        // overload.
        InitYesNo(Locale.Get("not_enough_resources_title"), Locale.Get("not_enough_resources"), null, _missing, null, false, "buy_button", "close");
    }
}
