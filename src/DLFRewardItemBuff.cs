/*
 * Shows or hides a reward item's rank badge and level label, each hidden when its value is not
 * positive.
 */
using UnityEngine;

public class DLFRewardItemBuff : MonoBehaviour {
	

	[SerializeField] protected UILabel mLevelLabel;
	[SerializeField] protected DragonRankLabel mDragonRank;
	

	protected bool showLevel;
	protected bool showRank;
	

	public virtual void SetBattleRank( int _rank )
	{
		showRank = _rank > 0;
		
		Disabler.SetActive( mDragonRank.gameObject, showRank );
		mDragonRank.Setup( _rank );
	}
	

	public virtual void SetLevel( int _feeds )
	{
		int level = DragonObjectModel.CalculateLevel( _feeds );
		// The computed level and the raw feed count must both be positive, so zero feeds hides the
		// label.
		showLevel = level > 0 && _feeds > 0;
		
		Disabler.SetActive( mLevelLabel.gameObject, showLevel );
		if( showLevel )
		{
			mLevelLabel.text = Locale.Instance.GetString( "level_short_label", level );
		}
	}

}
