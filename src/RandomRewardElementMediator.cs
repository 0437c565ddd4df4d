/*
 * Shows one reward: a loaded texture for item rewards, or an atlas sprite for REAL_BALANCE
 * rewards. The reward's hint is bound to both widgets.
 */
using Assets.Scripts.GameData.ViewModels;
using UnityEngine;

public class RandomRewardElementMediator : MonoBehaviour
{
		[SerializeField] private TextureLoaderMediator mIconItem;
		[SerializeField] private UISprite mIconResource;
		private RewardViewItem _data;
	
		public void Clear()
		{
        }

		public void SetItem(RewardViewItem data)
		{
            // Appends the reward Id to the GameObject's name on every call.
            name += data.Id;
            _data = data;
            // Only REAL_BALANCE counts as not an item, so it is shown with the sprite.
            var isItem = data.RecievedReward.RewardType != RewardType.REAL_BALANCE;
            NGUITools.SetActive(mIconItem.gameObject, isItem);
            NGUITools.SetActive(mIconResource.gameObject, !isItem);
            var hintText = _data.RecievedReward.GetHint();
            BindHint(mIconItem.Texture, hintText);
            BindHint(mIconResource, hintText);

            if (isItem)
				mIconItem.LoadTexture(_data.RecievedReward.GetRandomRewardIconId());
			else 
				mIconResource.spriteName = _data.RecievedReward.GetRandomRewardIconId();
		}
	
    public void BindHint(Component component, string text)
    {
        // Skips null components. An existing collider is switched on before the hint is bound.
        if (component != null)
        {
            if(component.GetComponent<Collider>() != null)
                component.GetComponent<Collider>().enabled = true;
            HintManager.Instance.BindHint(component, text);
        }
    }
}
