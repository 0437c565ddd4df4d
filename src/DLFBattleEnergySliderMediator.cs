/*
 * Shows the player's battle energy as a progress bar with a label, and floats a "+N" or "-N" label
 * when energy changes. Energy is read from Locator.Player.EnergyModel. Its EnergyValueUpdated
 * event, Refresh and the progress click each stop all coroutines before restarting
 * UpdateEnergyProgress, and OnDisable stops them, so normally one display loop runs. The view
 * model reports energy gains through the EnergyIncreased binding, which starts AnimateEnergy.
 * HideAnimateEnergy puts the floating label back at its start height.
 */
using System;
using System.Collections;
using UnityEngine;
using Garsatia.Gui;
using Holoville.HOTween;
using Common.Models;

public class DLFBattleEnergySliderMediator : View<DLFBattleEnergySliderViewModel>
{
    /// <summary>
    /// Resting local y of the floating change label. Each animation moves it down by VerticalDelta,
    /// e.g. from -33 to -83, and HideAnimateEnergy resets y to this value.
    /// </summary>
    private const int StartVerticalValue = -33;
    private const int VerticalDelta = 50;
    
    [SerializeField]
    private UISlider mProgressbar;

    [SerializeField]
    private UILabel mLabel;

    [SerializeField]
    private UIButton mButton;

	[SerializeField]
	private UIButton mProgress;
    
    [SerializeField]
    private UILabel mEnergyChangingLabel;

    private GameObject _gameObject;
	private bool _isEnergyAnimated;
    /// <summary>
    /// When true, the next display loop starts on the countdown instead of the energy count. Each
    /// click on the progress button flips it.
    /// </summary>
    private bool _ccurrentEnergyShow;
    public bool IsUseable
    {
        get { return NGUITools.GetActive(this.gameObject); }
        set
        {
            NGUITools.SetActive(this.gameObject, value);
            // The handler is removed first, so switching on twice leaves a single subscription.
            // Removing a handler that is not attached to a C# event does nothing.
            EnergyModel.EnergyValueUpdated -= OnEnergyUpdated;
            if (value)
            {
                EnergyModel.EnergyValueUpdated += OnEnergyUpdated;
            }
        }
    }

    public bool IsEnergyAnimated
    {
        get
        {
            return _isEnergyAnimated;
        }
    }
    
    public UILabel EnergyChangingLabel
    {
        get
        {
            return mEnergyChangingLabel;
        }
    }

    private DLFEnergyModel EnergyModel
    {
        get
        {
            return Locator.Player.EnergyModel;
        }
    }

    public int EnergyIncreased
    {
        get
        {
            return 0;
        }
        set
        {
            // Only positive gains animate. The floating label shows e.g. "+4", and
            // HideAnimateEnergy is passed as the completion callback.
            if (value > 0)
            {
                AnimateEnergy(HideAnimateEnergy, value, true);
            }
        }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        _gameObject = gameObject;
        Events.Map(mButton.onClick, OnBuyEnergyPress);
        Events.Map(mProgress.onClick, OnEnergyProgressClick);
        // Paired with the removal in OnDispose. OnEnergyUpdated also drops the subscription if it
        // fires after disposal.
        EnergyModel.EnergyValueUpdated += OnEnergyUpdated;
    }

    protected override void PrepareBindings()
    {
        Bind(()=>EnergyIncreased, model => model.EnergyIncreased);
    }

    void OnEnable()
    {
        StartCoroutine(UpdateEnergyProgress());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public override ViewType ViewType 
    {
        get
        {
            return ViewType.ChildComponent;
        }
    }

    protected override void OnDispose()
    {
        _gameObject = null;
        EnergyModel.EnergyValueUpdated -= OnEnergyUpdated;
        base.OnDispose();
    }

	public void Refresh()
	{
		// Full means Energy at or above MaxEnergy, e.g. 50 of 50, which disables the buy button.
		var isFull = EnergyModel.Energy >= EnergyModel.MaxEnergy;
		mButton.isEnabled = !isFull;
		mLabel.text = EnergyModel.Energy.ToString();

		// Restarting from scratch shows the energy count again for ten seconds before the
		// countdown.
		StopAllCoroutines();
		if (_gameObject != null && _gameObject.activeInHierarchy)
		{
			StartCoroutine(UpdateEnergyProgress());
		}
	}

    private void OnEnergyUpdated(int newEnergyValue)
    {
        if (IsDisposed)
        {
            EnergyModel.EnergyValueUpdated -= OnEnergyUpdated;
            return;
        }
        
        mButton.isEnabled = EnergyModel.Energy < EnergyModel.MaxEnergy;

        StopAllCoroutines();
        if (_gameObject != null && _gameObject.activeInHierarchy)
        {
            StartCoroutine(UpdateEnergyProgress());
        }
    }

    private IEnumerator UpdateEnergyProgress(bool startShowingWithTime = false)
    {
        // The fraction is capped at 1, so energy above the maximum still shows a full bar. For
        // example, 30 of 50 gives 0.6.
        mProgressbar.value = Math.Min(1, (float)EnergyModel.Energy / EnergyModel.MaxEnergy);
        // Unless asked to start on the timer, the energy count is shown for ten seconds first.
        if (!startShowingWithTime)
        {
            mLabel.text = EnergyModel.Energy.ToString();
            yield return new WaitForSeconds(10);
        }
        // Then up to ten one-second ticks show the time to the next energy. At full energy nothing
        // waits, so the loop ends at once and the count is shown again.
        for (int i = 0; i < 10; i++)
        {
            double timeLeft = EnergyModel.TimeLeft;

            // A negative time left waits on a fresh cycle started from the top, which re-reads the
            // bar and the count.
            if (timeLeft < 0 && _gameObject != null && _gameObject.activeSelf)
            {
                yield return StartCoroutine(UpdateEnergyProgress());
            }

            if (EnergyModel.Energy < EnergyModel.MaxEnergy)
            {
                mLabel.text = ToolHelper.StringifyTime(timeLeft, ToolHelper.SHORT_TIME_SCHEMA);
                yield return new WaitForSeconds(1);
            }
        }

        // Chains into a new cycle, so the count and timer keep alternating while the object is
        // active.
        if (_gameObject != null && _gameObject.activeSelf)
        {
            yield return StartCoroutine(UpdateEnergyProgress());
        }
    }
    
    private void OnBuyEnergyPress()
    {
        var dialog = this.Use<IGuiManager>().CreateView<DialogRestoreEnergyView>();
    }

	public void OnEnergyProgressClick()
	{
		// Refresh starts a default loop. It is stopped again right after, so the toggled mode is
		// the only one left running.
		Refresh();
        StopAllCoroutines();
        _ccurrentEnergyShow = !_ccurrentEnergyShow;
		if (_gameObject != null && _gameObject.activeSelf)
		{
			StartCoroutine(UpdateEnergyProgress(_ccurrentEnergyShow));
		}
	}
    
    private void OnBuyConfirm(bool answer)
    {
        if (answer)
        {
            GuiManager.I.ShowDialog<DialogMarketMediatorBase>().Init(MarketCategories.Treasures, MarketCategoriesFilters.Reals);
        }
    }
    
    public void AnimateEnergy(TweenDelegate.TweenCallback onComplete, int floatingCost, bool increase = false)
    {
        // Raises the floating label's depth by 1000 so it draws above the slider's widgets.
        NGUITools.AdjustDepth(mEnergyChangingLabel.gameObject, 1000);
        Refresh();
        // For a spend, the bar and label show Energy minus the cost, e.g. energy 20 and cost 5
        // show "15". All screen input is also switched off.
        if (!increase)
        {
            mProgressbar.value = Math.Min(1, (float)(EnergyModel.Energy - floatingCost) / EnergyModel.MaxEnergy);
            mLabel.text = (EnergyModel.Energy -  floatingCost).ToString();
            Use<IGuiManager>().AllowedInput = ScreenInput.None;
        }

        var parms = new TweenParms();

        // On completion the caller's callback runs first, then the label is hidden and reset.
        parms.OnComplete(() =>
        {
            onComplete();
            HideAnimateEnergy();
        });
        NGUITools.SetActive(mEnergyChangingLabel.gameObject, true);
        var pos = mEnergyChangingLabel.transform.localPosition;
        // The target is 50 units below the current position. The tween moves the label's transform
        // there over one second.
        pos.y -= VerticalDelta;
        parms.Prop("localPosition", new Vector3(pos.x, pos.y, pos.z));
        mEnergyChangingLabel.text = (increase? "+": "-") + floatingCost;
        HOTween.To(mEnergyChangingLabel.transform, 1, parms);
        HOTween.Play();
        _isEnergyAnimated = true;
    }

    public void HideAnimateEnergy()
    {
        if (mEnergyChangingLabel == null)
        {
            throw new Exception("refs #120731 "+Locator.Updater.CurrentScene);
        }
        // Hides the label, clears the animated flag and puts the label back at StartVerticalValue,
        // ready for the next AnimateEnergy.
        NGUITools.SetActive(mEnergyChangingLabel.gameObject, false);
        _isEnergyAnimated = false;
        var pos = mEnergyChangingLabel.transform.localPosition;
        pos.y = StartVerticalValue;
        mEnergyChangingLabel.transform.localPosition = pos;
    }
}
