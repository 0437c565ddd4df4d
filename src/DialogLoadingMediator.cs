// Shared dialog: the loading dialog - a progress bar that follows a task
// queue, and loading hints shown one after another until UninitHints.
using UnityEngine;

public class DialogLoadingMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    private const float HintSeconds = 5f;

    [SerializeField] private UISlider mProgressBar;
    [SerializeField] private UILabel mProgressLabel;
    [SerializeField] private UILabel mHintLabel;

    private TaskQueue mProgressProvider;
    private float mNextHintTime;
    private int mHintIndex;
    private bool mHintsOn = true;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public void SetProgressProvider(TaskQueue provider)
    {
        mProgressProvider = provider;
        ShowProgress();
    }

    /// <summary>The bar's value; one set by hand replaces the task queue's.</summary>
    public float Progress
    {
        get { return mProgressBar.value; }
        set
        {
            mProgressProvider = null;
            SetBar(value);
        }
    }

    public void UninitHints()
    {
        mHintsOn = false;
        mHintLabel.text = string.Empty;
    }

    public override void Update()
    {
        base.Update();
        ShowProgress();
        if (mHintsOn && Time.time >= mNextHintTime)
        {
            mNextHintTime = Time.time + HintSeconds;
            // Hints are locale keys loading_hint_0, loading_hint_1, ...; the first missing one starts over.
            string key = "loading_hint_" + mHintIndex++;
            string hint = Locale.Instance.GetString(key);
            if (hint == key && mHintIndex > 1)
            {
                mHintIndex = 0;
                hint = Locale.Instance.GetString("loading_hint_" + mHintIndex++);
            }
            mHintLabel.text = hint;
        }
    }

    private void ShowProgress()
    {
        if (mProgressProvider == null)
            return;
        SetBar(mProgressProvider.Progress);
    }

    private void SetBar(float value)
    {
        float progress = Mathf.Clamp01(value);
        mProgressBar.value = progress;
        mProgressLabel.text = Mathf.RoundToInt(progress * 100) + "%";
    }
}
