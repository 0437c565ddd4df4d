/*
 * Spins a drum of reward entries. Three copies of the reward list are laid out in a grid, and
 * choosing a reward tweens the grid so that entry lands in slot 1. When the tween finishes, the
 * element list is rotated so the chosen entry sits at index 1 again, and the panel is reset. Init
 * subscribes to RandomRewardChanged and the tween's finish event, and OnDestroy removes both. The
 * action button is disabled from the start of a spin until the tween completes.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GameData.ViewModels;
using UnityEngine;


    public class RandomRewardDrumMediator : MonoBehaviour
    {
        [SerializeField] private Layout mGrid;
        [SerializeField] private UIPanel mPanel;
        [SerializeField] private TweenPosition mTweener;
        private UIButton _actionButton;
        private RandomRewardGroup _rewardsData;
        private List<Transform> elements = new List<Transform>();
        /// <summary>
        /// Index of the entry that is shown in slot 1. It goes back to 1 after every rotation.
        /// </summary>
        private int _currentIndex = 1;
        private Dictionary<Transform, RewardViewItem> rewardsMap = new Dictionary<Transform, RewardViewItem>();
        
        public void Init(RandomRewardGroup rewardsData, UIButton actionButton, string currentRewardTypeId)
        {
            _actionButton = actionButton;
            _rewardsData = rewardsData;
            _rewardsData.RandomRewardChanged += OnRandomRewardChanged;
            AddRewards();

            EventDelegate.Add(mTweener.onFinished, TweenCompleteHandler);
            if (currentRewardTypeId != null)
            {
                GoToReward(rewardsData.Rewards.First(reward => reward.Id == currentRewardTypeId), false);
            }
        }

        void OnRandomRewardChanged(bool animate)
        {
            GoToReward(_rewardsData.RandomReward, animate);
        }

        private void GoToReward(RewardViewItem currentReward, bool _animate)
        {
            _actionButton.enabled = false;
            // The loop checks i from Count-4 down to 0. With 4 rewards, giving 12 elements, it
            // tries 8..0 and takes the highest matching copy. If nothing matches, _currentIndex
            // keeps its old value.
            for (var i = elements.Count - 3; i-- > 0; )
            {
                if (rewardsMap[elements[i]] == currentReward)
                {
                    _currentIndex = i;
                    break;
                }
            }
          
            mTweener.from = new Vector3(0, 0);
            // An offset of (1 - index) cells moves the entry at index into slot 1. For example,
            // index 6 with a cell width of 100 gives -500.
            mTweener.to = new Vector3((1 - _currentIndex) * mGrid.fixedCellSize.x, 0);
            // A duration of 0 makes a jump with no animation, but it still ends through
            // TweenCompleteHandler.
            mTweener.duration = (_animate) ? 2 : 0;
            mTweener.ResetToBeginning();
            mTweener.PlayForward();
        }
        
        private void TweenCompleteHandler()
        {
            var next = new List<Transform>();
            // Rotates the list so the old index-1 becomes 0. For example, with 12 elements and
            // index 6, the new order is 5..11 and then 0..4, which puts the chosen entry at index
            // 1.
            for (var i = _currentIndex - 1; i < elements.Count; i++)
            {
                next.Add(elements[i]);
            }
            for (var i = 0; i < _currentIndex - 1; i++)
            {
                next.Add(elements[i]);
            }

            _currentIndex = 1;
            elements = next;

            mGrid.Init(elements);

            // Resets the panel position and clip x to zero and then lays out the grid again in the
            // new order.
            mPanel.gameObject.transform.localPosition = new Vector3(0, 0);
            var r = mPanel.finalClipRegion;
            r.x = 0;

            mPanel.baseClipRegion = r;
            mGrid.Reposition();
            _actionButton.enabled = true;
        }
        
        private void AddRewards()
        {
            // Adds three copies of every reward. rewardsMap links each copy back to its reward so
            // GoToReward can match it.
            for (int j = 3; j-- > 0; )
            {
                foreach (var reward in _rewardsData.Rewards)
                {
                    var prefab = ResourceStorage.Instance.Get<GameObject>("RandomRewardElement");
                    var go = NGUITools.AddChild(mGrid.gameObject, prefab);
                    var element = go.GetComponent<RandomRewardElementMediator>();
                    element.SetItem(reward);
                    elements.Add(element.transform);
                    rewardsMap.Add(element.transform, reward);
                }
            }

            mGrid.Init(elements);
            mGrid.Reposition();
        }

    private void OnDestroy()
    {
        if(_rewardsData!=null)
            _rewardsData.RandomRewardChanged -= OnRandomRewardChanged;
        EventDelegate.Remove(mTweener.onFinished, TweenCompleteHandler);
        elements.Clear();
    }
}
