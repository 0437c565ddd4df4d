// Shared dialog: a message with yes and no (or a single OK), an optional
// price and "don't ask again" box; OnConfirm gets the box's state (true where the dialog has no box), OnCancel runs on no or close.
using System;
using UnityEngine;

public partial class DialogYesNoMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    /// <summary>
    /// Chooses the sprite name that ShowCost gets: real_balance or game_balance.
    /// </summary>
    public enum CostType
    {
        RealBalance,
        GameBalance
    }

    [SerializeField] private UILabel mTitleLabel;
    [SerializeField] private UILabel mTextLabel;
    [SerializeField] private UILabel mComplexLabel;
    [SerializeField] private UILabel mCostLabel;
    [SerializeField] private UISprite mCostSprite;
    [SerializeField] private UILabel mHintLabel;
    [SerializeField] private UIToggle mDontAskToggle;
    [SerializeField] private UIButton mYesButton;
    [SerializeField] private UILabel mYesLabel;
    [SerializeField] private UIButton mNoButton;
    [SerializeField] private UILabel mNoLabel;
    [SerializeField] private UIButton mOkButton;
    [SerializeField] private UILabel mOkLabel;
    [SerializeField] private UIButton mCloseButton;

    /// <summary>
    /// Source of the second text for a dynamic message. SetTexts clears it, so any other Init stops
    /// UpdateComplexLabel from changing the label.
    /// </summary>
    private Func<string> mDynamicText;
    /// <summary>
    /// Set once an answer or a close has run, so Close raises OnCancel at most once and does not
    /// raise it after Confirm or Cancel.
    /// </summary>
    private bool mAnswered;

    public event Action<bool> OnConfirm;
    public event Action OnCancel;

    /// <summary>Closing the dialog without an answer counts as no (the default).</summary>
    public bool CloseAsCancel { get; set; }

    /// <summary>
    /// Each Init sets this flag: InitOK through accentMessage, the priced InitYesNo through
    /// _useGreenYes, and the plain InitYesNo back to false.
    /// </summary>
    public bool UseGreenButton { get; private set; }

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        // With this default, both no and close cancel; setting it to false after OnCreate lets
        // close finish without a callback.
        CloseAsCancel = true;
        mEvents.Map(mYesButton.onClick, Confirm);
        // Yes and OK both confirm, so a single-button dialog also reports through OnConfirm.
        mEvents.Map(mOkButton.onClick, Confirm);
        mEvents.Map(mNoButton.onClick, Cancel);
        mEvents.Map(mCloseButton.onClick, Close);
    }

    public void InitOK(string _title, string _simpleText, string _okLabel = "close", bool accentMessage = false)
    {
        SetTexts(_title, _simpleText, null);
        mOkLabel.text = Text(_okLabel);
        UseGreenButton = accentMessage;
        // Hides yes and no, shows OK and hides the toggle; ShowToggle leaves the toggle's value
        // true, so OK reports true.
        ShowButtons(false);
        ShowCost(null, null, false);
    }

    public void InitYesNo(string _title, string _simpleText, string _yesLabel = "yes", string _noLabel = "no")
    {
        SetTexts(_title, _simpleText, null);
        SetAnswers(_yesLabel, _noLabel, false);
        ShowCost(null, null, false);
    }

    /// <summary>A question with a price: the second text, the amount and its currency, the "don't ask" box's hint.</summary>
    public void InitYesNo(string _title, string _simpleText, string _complexText, long _cost, CostType _costType,
        string _hint = null, bool _showToggle = false, string _yesLabel = "yes", string _noLabel = "no", bool _useGreenYes = false)
    {
        SetTexts(_title, _simpleText, _complexText);
        SetAnswers(_yesLabel, _noLabel, _useGreenYes);
        // The amount is printed as the plain number, e.g. 1500 as 1500.
        ShowCost(_cost.ToString(), _costType == CostType.RealBalance ? "real_balance" : "game_balance", true);
        // Runs after SetAnswers, whose ShowButtons hid the toggle, so this call decides the box's
        // final state.
        ShowToggle(_hint, _showToggle);
    }

    /// <summary>The second text is read from the function at each UpdateComplexLabel.</summary>
    public void InitDynamicMessage(string _title, string _simpleText, Func<string> _dynamicText)
    {
        // Unlike the other Inits, this one leaves the buttons, cost and toggle as the last Init
        // set them, and the second label keeps its text until UpdateComplexLabel runs.
        mTitleLabel.text = _title;
        mTextLabel.text = _simpleText;
        mDynamicText = _dynamicText;
    }

    public void UpdateComplexLabel()
    {
        // Does nothing after any other Init, because SetTexts sets the function to null.
        if (mDynamicText != null)
            mComplexLabel.text = mDynamicText();
    }

    public GameObject GetYesButton()
    {
        return mYesButton.gameObject;
    }

    public GameObject GetNoButton()
    {
        return mNoButton.gameObject;
    }

    public void Confirm()
    {
        mAnswered = true;
        if (OnConfirm != null)
            OnConfirm(mDontAskToggle.value);
        // mAnswered is already set at this point, so Close only closes the dialog.
        Close();
    }

    public void Cancel()
    {
        mAnswered = true;
        if (OnCancel != null)
            OnCancel();
        Close();
    }

    public override void Close()
    {
        // Closing without an answer counts as no only when CloseAsCancel is set and someone
        // subscribed; e.g. pressing close after yes does nothing more.
        if (!mAnswered && CloseAsCancel && OnCancel != null)
        {
            mAnswered = true;
            OnCancel();
        }
        // Set even when no callback ran, so that repeated Close calls never raise OnCancel.
        mAnswered = true;
        base.Close();
    }

    private void SetTexts(string title, string text, string complexText)
    {
        mTitleLabel.text = title;
        mTextLabel.text = text;
        // A null second text shows as empty, and the dynamic source is dropped so
        // UpdateComplexLabel cannot overwrite this text.
        mComplexLabel.text = complexText ?? string.Empty;
        mDynamicText = null;
    }

    private void SetAnswers(string yes, string no, bool useGreenYes)
    {
        mYesLabel.text = Text(yes);
        mNoLabel.text = Text(no);
        UseGreenButton = useGreenYes;
        ShowButtons(true);
    }

    private void ShowButtons(bool yesNo)
    {
        mYesButton.gameObject.SetActive(yesNo);
        mNoButton.gameObject.SetActive(yesNo);
        mOkButton.gameObject.SetActive(!yesNo);
        ShowToggle(null, false);
    }

    private void ShowCost(string amount, string sprite, bool show)
    {
        mCostLabel.text = amount ?? string.Empty;
        mCostSprite.spriteName = sprite;
        mCostLabel.gameObject.SetActive(show);
        mCostSprite.gameObject.SetActive(show);
    }

    private void ShowToggle(string hint, bool show)
    {
        mHintLabel.text = hint ?? string.Empty;
        // The box and hint show only when asked for and a hint is given. The value is true when
        // shown or when there is no hint, and false when a hint is given but show is false.
        mHintLabel.gameObject.SetActive(show && hint != null);
        mDontAskToggle.gameObject.SetActive(show && hint != null);
        mDontAskToggle.value = show || hint == null;
    }

    // Button captions are locale keys; a missing key shows as given.
    private static string Text(string key)
    {
        // A null or empty key gives empty text; any other key goes to Locale.
        return string.IsNullOrEmpty(key) ? string.Empty : Locale.Instance.GetString(key);
    }
}
