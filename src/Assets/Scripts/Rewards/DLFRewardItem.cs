// Tournament reward slot: one reward's icon and amount.
using UnityEngine;

namespace Assets.Scripts.Rewards
{
    public class DLFRewardItem : MonoBehaviour
    {
        [SerializeField]
        private TextureLoaderMediator mIcon;
        [SerializeField]
        private UILabel mCountLabel;

        public void Init(RecievedReward reward)
        {
            // Both serialized references must be assigned in the inspector. The icon loads by the
            // reward's icon id, and the label shows the raw amount.
            mIcon.LoadTexture(Helper.GetIconId(reward));
            mCountLabel.text = reward.Ammount.ToString();
        }
    }
}
