/*
 * Holds one tournament reward: its type, count, optional definition and a buffed flag, all
 * settable after construction.
 */
using UnityEngine;

public class DLFTournamentRewardElement {

	public DLFTournamentRewardElement(RewardType _type, long _count, BaseDefinition _def = null, bool _buffed = false) {
		mType = _type;
		mCount = _count;
		mDef = _def;
		mBuffed = _buffed;
	}

	public RewardType mType {get;set;}
	public long mCount {get;set;}
	public bool mBuffed {get;set;}
	public BaseDefinition mDef {get;set;}

}
