/*
 * Displays a reward as either an atlas sprite or a loaded texture, chosen by its IsSpriteView
 * flag, plus an optional amount label. Both setting RewardData and Unity's Start refresh the
 * display.
 */
using UnityEngine;

public class NGuiRewardLabel : MonoBehaviour
{
	[HideInInspector][SerializeField]
	private IRewardData        mReward;
	
	[SerializeField]
	private TextureLoaderMediator mTexture;
	
	[SerializeField]
	public     UILabel            mCount;
	
	[SerializeField]
	private    UISprite           mSprite;
	
	[SerializeField]
	private    UIAtlas            mOptionalAtlas;
	
	[SerializeField]
	public     bool               showUnitValues = true;
	
	[ExposeProperty]
	public IRewardData RewardData
	{
		get
		{
			return this.mReward;
		}

		set
		{
			this.mReward = value;
			this.UpdateReward();
		}
	}

	public void Start()
	{
		UpdateReward();
	}

	private void UpdateReward()
	{
		if (mReward == null)
			return;

		bool spriteView = mReward.IsSpriteView;
		// If either view is missing, nothing below runs, so the count label also keeps its
		// previous state.
		if (mTexture == null || mSprite == null)
			return;
		
		mTexture.gameObject.SetActive(!spriteView);
		mSprite.gameObject.SetActive(spriteView);
		string iconID = mReward.IconID;
		
		if (spriteView)
		{
			mSprite.spriteName = iconID;
		}
		else
		{
			mTexture.LoadTexture(iconID, false);
		}
		
		// A zero amount always hides the count. With showUnitValues false, an amount of 1 is
		// hidden too, so a single item shows only its icon.
		if (mReward.Amount == 0 || (!showUnitValues && mReward.Amount == 1))
		{
			if (mCount != null)
				mCount.gameObject.SetActive(false);
			return;
		}

		if (mCount != null)
		{
			mCount.gameObject.SetActive(true);
			mCount.text = ToolHelper.StringifyValue(mReward.Amount, null);
		}
    }
}
