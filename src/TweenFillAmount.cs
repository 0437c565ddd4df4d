/*
 * Tweens a sprite's fill amount with ease-in, wrapping interpolated values into the zero-to-one
 * range.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class TweenFillAmount : UITweener
{
	public float fillAmount
	{
		get
		{
			return mSprite.fillAmount;
		}
		
		set
		{
			mSprite.fillAmount = value;
		}
	}

    private float mToFilling;
	private UISprite	mSprite	= null;
	private float from	= 1f;
	private float to	= 1f;
	
	void Awake()
	{
		mSprite = GetComponent<UISprite>();
	}
	
	protected override void OnUpdate (float factor, bool isFinished)
	{
        float value = Mathf.Lerp(from,  to, factor);
        // Values past one wrap, whole nonzero multiples show full, and negatives count back from
        // one, e.g. 1.25 gives 0.25 and -0.25 gives 0.75.
        mToFilling = value % 1.0f;
        if (mToFilling == 0f && value != 0f) mToFilling = 1.0f;
        fillAmount = mToFilling < 0 ? 1.0f + mToFilling : mToFilling;
	}
	
	static public TweenFillAmount Begin (GameObject go, float duration, float fillAmount)
	{
		var comp		= UITweener.Begin<TweenFillAmount>(go, duration);
		comp.method		= Method.EaseIn;
		// Starts from the sprite's current fill.
		comp.from		= comp.fillAmount;
		comp.to			= fillAmount;

		return comp;
	}
}
