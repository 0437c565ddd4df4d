// Reward element: one reward's icon, with its name and amount when asked.
using UnityEngine;

public class RewardElementMediator : MonoBehaviour
{
    [SerializeField]
    private TextureLoaderMediator mIcon;
    [SerializeField]
    private UILabel mNameLabel;
    [SerializeField]
    private UILabel mCountLabel;

    public void Init(RecievedReward reward, bool showName, bool showCount)
    {
        gameObject.SetActive(true);
        mIcon.LoadTexture(Helper.GetIconId(reward));
        mNameLabel.text = showName ? Helper.GetName(reward) : string.Empty;
        mCountLabel.text = showCount ? reward.Ammount.ToString() : string.Empty;
    }
}
