/*
 * Shows a value on an NGUI slider and picks one of three foreground sprites by two thresholds. It
 * also writes a current/maximum HP label with a localized hover hint bound through HintManager,
 * and Dispose unbinds that hint.
 */
using System;
using UnityEngine;

public class DLFCompositeColorSlider : MonoBehaviour, IDisposable
{
	[SerializeField]
	private UISlider mSlider;
	[SerializeField]
	private UILabel 	mSliderLabel;

	[SerializeField]
	private UISprite mForegroundSprite;
	[SerializeField]
	private string mSpriteForegroundHigh 	= "progress_bar_green_for_fight";
    [SerializeField]
    private string mSpriteForegroundMedium	= "progress_bar_orange_for_fight";
	[SerializeField]
	private string mSpriteForegroundLow 	= "progress_bar_red_for_fight";
	[SerializeField]
	private float mHighSliderValue = 0.51f;
	[SerializeField]
	private float mLowSliderValue = 0.30f;

    public void SetValue(float _value)
	{		
        mSlider.value = _value;

		// With the default thresholds, 0.6 picks the high sprite, 0.4 the medium one and 0.2 the
		// low one.
		if (_value >= mHighSliderValue)
		{
			mForegroundSprite.spriteName = mSpriteForegroundHigh;
		}
		else if( _value < mHighSliderValue && _value >= mLowSliderValue )
		{
			mForegroundSprite.spriteName = mSpriteForegroundMedium;
		}
		else
		{
			mForegroundSprite.spriteName = mSpriteForegroundLow;
		}

		// A value of zero or below hides the foreground completely.
		mForegroundSprite.alpha = _value > 0 ? 1f : 0f;
    }

	public void SetText(int _currHP, int _maxHP)
	{
		HintManager.Instance.UnbindHint(this);

		mSliderLabel.text = _currHP.ToString() + "/" + _maxHP.ToString();
		// The localized hint receives both HP numbers as format arguments.
		HintManager.Instance.BindHint(mSliderLabel, Locale.Instance.GetString("dlf_hp_value_hint", _currHP, _maxHP));
	}

	public virtual void Dispose()
	{
		HintManager.Instance.UnbindHint(mSliderLabel);
    }
}
