/*
 * Derives a mobile market item's reward Amount: the in-app price of its product at the given
 * pricepoint, times a player-level multiplier, rounded up to the step of the first round band
 * whose Max exceeds it.
 */
using System;
using System.Linq;

//data

public class MarketMobileItemDefinition: BaseDefinition
{
	public PricepointVO Pricepoint { get; private set; }
	public MarketItemDefinition MarketItem { get; private set; }
	public int Amount;
	public MarketMobileItemDefinition (PricepointVO _pricepoint, MarketItemDefinition _marketItemDef, int _weight, DataCenter _dataCenter) : base(_marketItemDef.TypeId, _marketItemDef.Filter, _marketItemDef.Weight + _weight)
	{
		Pricepoint = _pricepoint;
		MarketItem = _marketItemDef;

		String iapProductId = _dataCenter.Definitions.ProductsTable[TypeId];
		float basePrice = (float)InAppPurchase.Instance.GetIAPPricepointAmount(iapProductId, Pricepoint);

		int level = _dataCenter.PlayerModel.Level;
		// Levels past the array's end reuse its last entry; level 1 reads index 0.
		float RewardMultiplier = level > MarketItem.RewardMultiplier.Length ? MarketItem.RewardMultiplier[MarketItem.RewardMultiplier.Length - 1] : MarketItem.RewardMultiplier[level-1];

		int amount = (int)Math.Ceiling(basePrice * RewardMultiplier);
		Amount = amount;
		for (int i = 0; i < _dataCenter.Definitions.PricepointSettings.RoundData.Count; i++)
		{
			PricepointSettingsVO round = _dataCenter.Definitions.PricepointSettings.RoundData[i];
			if (amount < round.Max)
			{
				int rounder = round.Baze;
				// Rounds up to a multiple of Baze, e.g. amount 123 with Baze 10 gives 130; if no
				// band's Max exceeds the amount, the unrounded value stays.
				Amount = (int)(rounder * Math.Ceiling(amount / (float)rounder));
				break;
			}
		}
	}
}
