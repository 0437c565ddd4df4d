/*
 * Lays out a tournament's reward widgets. SetRewards shows the "all received" label for a null
 * list; otherwise it hides every reward item and places one item per reward at a pivot. The pivot
 * set is chosen by reward count and whether a map item is present. Item slots come from the
 * serialized list or are instantiated from a prefab.
 */
using System.Collections.Generic;
using Assets.Scripts.Rewards;
using UnityEngine;

public class DLFTournamentRewardsGUIMediator : MonoBehaviour 
{
    [SerializeField] private UILabel mItemName;
    [SerializeField] private UILabel mLabelAllRewardsReseived;

    [SerializeField] private List<DLFPivotsContaner> mPivotsContaners;
    [SerializeField] private List <DLFRewardItem> mRewardItems;
    [SerializeField] private GameObject mDFLResourceRewardPrefab;
             
    private void Awake()
    {
        // A null first entry marks the serialized list as placeholders, so they are replaced by
        // the same number of prefab instances.
        if (mRewardItems.Count > 0 && mRewardItems[0] == null)
        {
            var count = mRewardItems.Count;
            mRewardItems.Clear();
            CreateRewardObjects(count);
        }
    }

    private void CreateRewardObjects(int count)
    {
        for (var i = 0; i < count; i++)
        {
            var item = NGUITools.AddChild(this.gameObject, mDFLResourceRewardPrefab);
            mRewardItems.Add(item.GetComponent<DLFRewardItem>()); 
        }
    }

    private DLFRewardsCountType GetRewardsCountType(List<RecievedReward> rewards, bool hasMapItem)
    {
        // The result indexes mPivotsContaners; e.g. three rewards with an item give
        // TwoRewardsWithItem (4). Four rewards ignore hasMapItem, and counts of zero or over four
        // fall back to OneReward.
        switch (rewards.Count)
        { 
            case 1:
                return hasMapItem ? DLFRewardsCountType.OneItem : DLFRewardsCountType.OneReward;
 
            case 2:
                return hasMapItem ? DLFRewardsCountType.OneRewardWithItem : DLFRewardsCountType.TwoRewards;
                
            case 3:
                return hasMapItem ? DLFRewardsCountType.TwoRewardsWithItem : DLFRewardsCountType.ThreeRewards;

            case 4:
                return DLFRewardsCountType.FourRewards;
            default:
                return DLFRewardsCountType.OneReward;
        }
    }

    /// <summary>
    /// Declaration order must match mPivotsContaners, since each value is cast to an index into it.
    /// </summary>
    public enum DLFRewardsCountType
    {
        OneReward,
        OneItem,
        OneRewardWithItem,
        TwoRewards,     
        TwoRewardsWithItem, 
        ThreeRewards,       
        FourRewards
    }

    public void SetRewards(List<RecievedReward> rewards = null)
    {
        // A null list means nothing remains to show, so only the received label is active.
        Disabler.SetActive(mLabelAllRewardsReseived.gameObject, rewards == null);
        if (rewards != null)
        {
            if (mRewardItems.Count == 0)
            {
                CreateRewardObjects(rewards.Count);
            }

            foreach (DLFRewardItem mRewardItem in mRewardItems)
            {
                Disabler.SetActive(mRewardItem, false);
            }

            var hasMapItem = rewards.Exists(_x => _x.RewardType == RewardType.ITEM);

            Disabler.SetActive(mItemName.gameObject, hasMapItem);

            var ct = GetRewardsCountType(rewards, hasMapItem);

            // With an item and more than one slot, other rewards start at slot 1, leaving slot 0
            // free; e.g. an item plus two resources puts the resources at slots 1 and 2.
            var res_count = hasMapItem && mRewardItems.Count > 1 ? 1 : 0;

            DLFRewardItem rewardItem = null;
            foreach (RecievedReward reward in rewards)
            {    
                if (reward.RewardType == RewardType.ITEM)
                {
                    rewardItem = mRewardItems[mRewardItems.Count == 5 ? 4 : 0];
                    // A buffed item's definition is read as DLFDragonBuffDefinition and its
                    // creature's name is shown.
                    mItemName.text = (reward.IsBuffed) ? ((DLFDragonBuffDefinition)reward.Definition).GetDragonDefinition.Name : reward.Description.Name;               
                }
                else
                {
                    rewardItem = mRewardItems[res_count];
                }

                var pivots  = mPivotsContaners[(int)ct].mPivots;
                // The item always uses pivot 0, while res_count advances only for other rewards,
                // keeping their slot and pivot indices in step.
                var pivot = pivots [reward.RewardType == RewardType.ITEM ? 0 : res_count++];
                Disabler.SetActive(rewardItem, true);
                rewardItem.gameObject.transform.localPosition = pivot.transform.localPosition;
                rewardItem.Init(reward);
             }
        }
        else
        {
            Disabler.SetActive(mItemName.gameObject, false);
        }
    }
}
