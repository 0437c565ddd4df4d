// Shop item cell: the item's name (an in-app item's amount), icon, price (an in-app item's store price) and "new" label, its buy and present buttons (disabled when the shop's filter refuses the item) and a blink that points it out.
using System;
using Common.Models;
using UnityEngine;

public class MarketElementMediator : GuiMediatorBase, ICarouselItem<BaseDefinition>
{
	[SerializeField]
	private UILabel mName;

	[SerializeField]
	private UILabel mPrice;

	[SerializeField]
	private UITexture mIcon;

	[SerializeField]
	private UIButton mBuyButton;

	[SerializeField]
	private UIButton mPresentButton;

	[SerializeField]
	private GameObject mNewLabel;

	/// <summary>
	/// Supplied through SetIconCache, and SetItem reads it only for ObjectDefinition items.
	/// </summary>
	private CachingLoader<Texture> _iconCache;
	private Registrator _registrator;
	private IMarketFilter _filter;
	private BaseDefinition _item;

	public event Action<BaseDefinition> OnBuyClick;
	public event Action<BaseDefinition> OnPresentClick;

	public override ViewType ViewType
	{
		get { return ViewType.ChildComponent; }
	}

	public BaseDefinition Item
	{
		get { return _item; }
	}

	public void SetIconCache(CachingLoader<Texture> cache)
	{
		_iconCache = cache;
	}

	/// <summary>
	/// Must run before SetItem, which uses the registrator. Each call adds another delegate to both
	/// buttons, so call it once per cell.
	/// </summary>
	public void Init(Registrator registrator, IMarketFilter filter)
	{
		_registrator = registrator;
		_filter = filter;
		EventDelegate.Add(mBuyButton.onClick, () => Raise(OnBuyClick));
		EventDelegate.Add(mPresentButton.onClick, () => Raise(OnPresentClick));
	}

	public void SetItem(BaseDefinition item, bool isOptimizationCall = false)
	{
		// The cell is reused, so the previous item's registration is dropped before the new item's
		// TypeId is registered to this game object.
		if (_item != null)
			_registrator.Unregister(_item.TypeId);
		_item = item;
		_registrator.RegisterObject(item.TypeId, gameObject);
		ObjectDefinition obj = item as ObjectDefinition;
		MarketMobileItemDefinition inApp = item as MarketMobileItemDefinition;
		mName.text = obj != null ? Locale.Instance.GetString(obj.Name) : inApp != null ? inApp.Amount.ToString() : item.TypeId;
		// Only ObjectDefinition items have a buy cost, and others get ZeroCost. In-app items show
		// the store's price string. Others show the real-money balance when it is above zero, and
		// the game balance otherwise.
		GameCurrency price = obj != null ? mDataCenter.Definitions.GetMapItemBuyCost(item.TypeId).CostValue : GameCurrency.ZeroCost;
		mPrice.text = inApp != null ? InAppPurchase.Instance.GetIAPPrice(mDataCenter.Definitions.ProductsTable[item.TypeId])
			: price.RealBalance > 0 ? price.RealBalance.ToString() : price.GameBalance.ToString();
		// Items that are not ObjectDefinition leave the texture as it was.
		if (obj != null)
			mIcon.mainTexture = _iconCache.Get(obj.IconId);
		NGUITools.SetActive(mNewLabel, Use<IMarketNewLabelHandler>().ShouldAddNewLable(item));
		NGUITools.SetActive(mPresentButton.gameObject, item.Filter != null && obj == null);
		// Without a filter every item is buyable. With one, any code other than DisableCode.No
		// disables the buy button.
		mBuyButton.isEnabled = _filter == null || _filter.Filter(item) == DisableCode.No;
		WidgetBlinker blinker = GetComponent<WidgetBlinker>();
		// A blink started for the previous item must not carry over to the new one.
		if (blinker != null)
			Destroy(blinker);
	}

	/// <summary>In view when its position lies within the bounds (given in relativeTo's space).</summary>
	public bool IsVisible(Bounds inBounds, Transform relativeTo)
	{
		Vector3 local = relativeTo.InverseTransformPoint(transform.position);
		// Only the horizontal position is compared against the bounds.
		return local.x >= inBounds.min.x && local.x <= inBounds.max.x;
	}

	public void Clear()
	{
		if (_item != null)
			_registrator.Unregister(_item.TypeId);
		_item = null;
	}

	public void StartBlinking()
	{
		if (GetComponent<WidgetBlinker>() == null)
			gameObject.AddComponent<WidgetBlinker>();
	}

	private void Raise(Action<BaseDefinition> handler)
	{
		// After Clear there is no item, so button clicks raise nothing.
		if (handler != null && _item != null)
			handler(_item);
	}
}
