/*
 * Shows a rank sprite with a hover hint. Setup(int) picks the sprite for the rank from a
 * serialized rank-to-sprite list, shows it and binds a localized hint, or hides the sprite when no
 * entry matches. Setup(dragon) derives the rank from victory count and rebinds a fuller hint with
 * the power bonus. Dispose unbinds the hint.
 */
using DLFUtils;
using System.Collections.Generic;
using System;

[UnityEngine.RequireComponent(typeof(UISprite))]
public class DragonRankLabel : UnityEngine.MonoBehaviour, System.IDisposable
{
	private UISprite mRankSprite;

	public DragonRankListElement mCurrentElement;

	private string mSpriteName;


	[System.Serializable]
	public class DragonRankListElement
	{
		public int Rank;
		public string SpriteName;
	}

	[UnityEngine.SerializeField]
	private System.Collections.Generic.List<DragonRankListElement> mElements = new System.Collections.Generic.List<DragonRankListElement>();

	public void Setup(int _rank)
	{
		if (mRankSprite == null) mRankSprite = GetComponent<UISprite>();
		mCurrentElement = null;

		// The loop does not stop at the first match, so if two entries share a rank, the later one
		// wins.
		foreach (DragonRankListElement element in mElements)
		{
			if (element.Rank == _rank) {mCurrentElement = element;}
		}

		if (mCurrentElement != null)
		{
			HintManager.Instance.BindHint(mRankSprite, Locale.Instance.GetString("dlf_rank", _rank), TextHintData.Align.Auto);
			mSpriteName = mCurrentElement.SpriteName;
			mRankSprite.spriteName = mSpriteName;
			if (!NGUITools.GetActive(mRankSprite.gameObject)) NGUITools.SetActive(mRankSprite.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(mRankSprite.gameObject, false);
		}
	}

    public void Setup(DragonObjectModel _dragon)
    {
        // The hint shows power_bonus_coef as a percentage, so 0.15 becomes 15; style tags are
        // stripped from the localized template before string.Format fills it.
        var rang = DLFUtility.CalcRang(_dragon.VictoryCount);
        var rangDef = DLFUtility.GetRangDef(_dragon.VictoryCount);

        Setup(rang);
        if (mCurrentElement != null)
        {
			HintManager.Instance.BindHint(mRankSprite, Locale.Instance.GetString("dlf_dragon_view_rank") + ": " + rang +" \n" +
				string.Format(System.Text.RegularExpressions.Regex.Replace(Locale.Instance.GetString("dlf_to_force_attack_and_health"), "</?style.*?>", string.Empty), rangDef.power_bonus_coef*100), TextHintData.Align.Auto);
        }

	}
	
	private void Start()
	{
		// Reapplies the sprite name stored by Setup.
		if (mRankSprite != null) mRankSprite.spriteName = mSpriteName;
	}


	public virtual void Dispose()
	{
		if (mCurrentElement != null)
		{
			HintManager.Instance.UnbindHint(mRankSprite);
		}
		mRankSprite = null;
		mCurrentElement = null;
	}
}
