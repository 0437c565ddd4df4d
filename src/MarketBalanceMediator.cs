// Shop balance widget: one of the player's balances (gold, gems, food) and its button into the Treasures category.
using UnityEngine;

public class MarketBalanceMediator : MonoBehaviour
{
	public UIButton mButton;

	public UILabel mLabel;
}
