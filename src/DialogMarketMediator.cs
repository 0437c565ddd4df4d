/*
 * Drives the market dialog. Init wires the close, back and info buttons and the event
 * subscriptions, builds one category cell per entry in the market data, then opens the requested
 * category, tab or item. The dialog switches between a category chooser and a product view, with
 * _currentCategory and _currentTab tracking the selection. SelectCategory rebuilds the tab strip,
 * and SelectTab filters, resorts and feeds items to the carousel, which creates element views
 * through CreateElementMediator. Balances, new-item badges and the claw bonus panel refresh from
 * player, label-handler and notification events, and OnDispose marks viewed items known, saves and
 * removes the controller, player, notification and label-handler subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Models;
using Garsatia.Core.Log;
using UnityEngine;

public class DialogMarketMediator : DialogMarketMediatorBase, IBackButtonHandler,
	INotifiable, ICarouselItemFactory<BaseDefinition>
{
	[SerializeField]
	private UIScrollView mScrollerPanel;

	[SerializeField]
	private UIGrid mScrollerGrid;

	[SerializeField]
	private UIGrid mCategoryGrid;

	[SerializeField]
	private TabGroupMediator mTabGroup;

	[SerializeField]
	private UIButton[] mCloseButton;

	[SerializeField]
	private UnityEngine.GameObject[] mCategoryCells;

	[SerializeField]
	private UIButton mBackButton;

	[SerializeField]
	private UnityEngine.GameObject mState0;

	[SerializeField]
	private UnityEngine.GameObject mState1;

	[SerializeField]
	private UILabel[] mHeader;

	[SerializeField]
	private MarketBalanceMediator mGameBalance;

	[SerializeField]
	private MarketBalanceMediator mRealBalance;

	[SerializeField]
	private MarketBalanceMediator mFoodBalance;

	[SerializeField]
	private UISprite mClippingBoundsProvider;

	[SerializeField]
	private UIAnchor mBottomBar;

	[SerializeField]
	private UIButton mInfoButton;

	[SerializeField]
	private Layout mButtons;

	[SerializeField]
	private UISprite spriteTopBar;

	[SerializeField]
	private UISprite mBonusPanel;

	[SerializeField]
	private TimerMediator mTimerMediator;

	public enum MarketState
	{
		ChooseCategory,
		ChooseProduct
	}

	/// <summary>
	/// Category list supplied by IMarketInitializer in Init; it is indexed in parallel with
	/// mCategoryCells, so there must be at least as many cells as categories.
	/// </summary>
	private MarketCategoryData[] _data;

	private readonly List<MarketCategoryMediator> _categoryMediators = new List<MarketCategoryMediator>();

	/// <summary>
	/// Selection for the product state; SetState(ChooseCategory) resets both to null, and
	/// SelectCategory clears _currentTab until SelectTab picks one.
	/// </summary>
	private MarketCategoryData _currentCategory;

	private MarketTabData _currentTab;

	private MarketState _state;

	private CarouselHandler<BaseDefinition> _carouselHandler;

	/// <summary>
	/// True when Init was told not to return to the category list on back; OnSurrenderPressed then
	/// closes the dialog instead.
	/// </summary>
	private bool _backButtonIsClose;

	/// <summary>
	/// When false, SwitchCamera leaves UICamera.fallThrough untouched.
	/// </summary>
	private bool _controlCamera;

	private IMarketFilter _filter;

	private CachingLoader<Texture> TextureLoaderCache;

	/// <summary>
	/// Constant false, so the bottom bar is shown only in the ChooseProduct state.
	/// </summary>
	private bool ShowBottomBar => false;

	/// <summary>
	/// Must run before the dialog is used: it creates the carousel and the category mediators that
	/// SelectCategory, SelectTab and ShowItem depend on, and it ends by opening the requested
	/// target through ChangeTab.
	/// </summary>
	public override void Init(string gotoCaregory = null, string gotoTab = null, string selectItem = null,
		bool backButtonToStage0 = true, bool controlCamera = true, IMarketFilter filter = null)
	{
		_filter = filter;
		_controlCamera = controlCamera;
		MarketController.I.CloseDialog += Close;
		MarketController.I.ChangeShopTab += ChangeTab;
		// Texture cache shared by every market element created in CreateElementMediator and
		// disposed in OnDispose.
		TextureLoaderCache = new CachingLoader<Texture>(200);
		_data = Use<IMarketInitializer>().Data;
		foreach (UILabel uILabel in mHeader)
		{
			uILabel.text = Locale.Instance.GetString("market_label");
		}
		for (int i = 0; i < mCloseButton.Length; i++)
		{
			UIButton uIButton = mCloseButton[i];
			EventDelegate.Add(uIButton.onClick, OnCloseByXClick);
		}
		EventDelegate.Add(mInfoButton.onClick, OnInfoButtonClick);
		// With backButtonToStage0 and no RestrictBack, back returns to the category list;
		// otherwise it closes the dialog with DialogResult.Back.
		_backButtonIsClose = !backButtonToStage0;
		if (!ViewModel.RestrictBack && backButtonToStage0)
		{
			EventDelegate.Add(mBackButton.onClick, OnBackClick);
		}
		else
		{
			EventDelegate.Add(mBackButton.onClick, OnCloseByBackClick);
		}
		if (ShowBottomBar)
		{
			Vector3 localPosition = mCategoryGrid.gameObject.transform.localPosition;
			mCategoryGrid.gameObject.transform.localPosition = new Vector3(localPosition.x, localPosition.y + 50f);
		}
		// Sets the scroller clip width to the screen width in UI units by dividing pixels by
		// YRate; for example, a 1920-pixel screen with YRate 1.5 gives 1280.
		UIPanel component = mScrollerPanel.gameObject.GetComponent<UIPanel>();
		Vector4 sprite = component.baseClipRegion;
		sprite.z = Screen.width / GuiManager.I.YRate;
		component.baseClipRegion = sprite;
		// Each data entry replaces the j-th placeholder cell; tutorial ids take the form
		// MarketCategoryCell_<id> and MarketCategoryCellButton_<id>.
		for (int j = 0; j < _data.Length; j++)
		{
			MarketCategoryData marketCategoryData = _data[j];
			MarketCategoryMediator marketCategoryMediator = CreateCategoryMediator(mCategoryCells[j])
				.Init(marketCategoryData.CategoryId, marketCategoryData.Name, marketCategoryData.IconId,
					GetNewCounter(marketCategoryData)
				);
			_categoryMediators.Add(marketCategoryMediator);
			RegisterTutorialObject(GetCellElementId("MarketCategoryCell", marketCategoryData.CategoryId),
				marketCategoryMediator.gameObject);
			RegisterTutorialObject(GetCellElementId("MarketCategoryCellButton", marketCategoryData.CategoryId),
				marketCategoryMediator.Button.gameObject);
			marketCategoryMediator.OnClicked += OnCategoryClick;
		}
		Use<IMarketNewLabelHandler>().Updated += UpdateNewItemCounters;
		NotificationCenter.DefaultCenter.AddObserver(this, typeof(ITimeRangedEventListener));
		Locator.GlobalModel.PlayerModel.OnValueChanged += HandleOnValueChanged;
		UpdateBalance();
		mEvents.Map(mGameBalance.mButton.onClick, OnGameBalanceClick);
		mEvents.Map(mRealBalance.mButton.onClick, OnRealBalanceClick);
		mEvents.Map(mFoodBalance.mButton.onClick, OnFoodBalanceClick);
		// Created before ChangeTab because ChangeTab may call SelectTab or ShowItem, which both
		// use _carouselHandler.
		_carouselHandler = new CarouselHandler<BaseDefinition>(mScrollerPanel, mScrollerGrid, this, true, true)
		{
			AlignIfFits = CarouselAlign.CENTER,
			UsePrefabOptimization = true
		};
		ChangeTab(gotoCaregory, gotoTab, selectItem);
		RegisterTutorialObject(string.Empty, gameObject);
		// Hides the fall-through camera object while the market is open; Close and OnDispose turn
		// it back on.
		SwitchCamera(false);
	}

	private void OnCloseByBackClick()
	{
		ViewModel.Result = DialogResult.Back;
		Close();
	}

	private void OnCloseByXClick()
	{
		ViewModel.Result = DialogResult.Closed;
		Close();
	}

	/// <summary>
	/// Recomputes every category badge when the new-label handler reports a change; First throws if
	/// a mediator's CategoryId is not in _data.
	/// </summary>
	private void UpdateNewItemCounters()
	{
		foreach (MarketCategoryMediator categoryMediator in _categoryMediators)
		{
			MarketCategoryMediator _categoryMediator = categoryMediator;
			MarketCategoryData marketCategoryData = (from obj in _data
				where obj.CategoryId == _categoryMediator.CategoryId
				select obj).First();
			categoryMediator.NewCounter = GetNewCounter(marketCategoryData);
		}
	}

	/// <summary>
	/// Swaps the food and game balances for the claw bonus timer only when a hidden claw event is
	/// active, Treasures is open and the tab filter is real_balance; otherwise it restores the
	/// balances. Remaining time is pick date plus claw duration minus now: picked at 1000 with
	/// duration 600, read at 1300, leaves 300.
	/// </summary>
	private void UpdateClawUi()
	{
		ClawEventModel clawEventModel =
			ViewModel.Use<IActiveEnentHolder>().ActiveHiddenModels.OfType<ClawEventModel>().FirstOrDefault();
		bool isClawEventActive = clawEventModel != null;
		bool isTreasuresOpen = _currentCategory != null && _currentCategory.CategoryId == MarketCategories.Treasures;
		bool isRealBalanceTab = _currentTab != null && _currentTab.FilterId == "real_balance";
		if (isClawEventActive && isTreasuresOpen && isRealBalanceTab)
		{
			mFoodBalance.gameObject.SetActive(false);
			mGameBalance.gameObject.SetActive(false);
			mBonusPanel.gameObject.SetActive(true);
			mTimerMediator.SetTime(clawEventModel.PickDate + clawEventModel.Definition.ClawDuration - TimeProvider.Instance.GetTime());
		}
		else
		{
			mFoodBalance.gameObject.SetActive(true);
			mGameBalance.gameObject.SetActive(true);
			mBonusPanel.gameObject.SetActive(false);
		}
		// Re-lays out the button row after the balance objects change visibility, when a layout is
		// assigned.
		if (mButtons != null)
		{
			mButtons.Reposition();
		}
	}

	/// <summary>
	/// Performs the same restore as the else branch of UpdateClawUi, without checking the event
	/// state.
	/// </summary>
	public void HideClawBonusPanel()
	{
		mFoodBalance.gameObject.SetActive(true);
		mGameBalance.gameObject.SetActive(true);
		mBonusPanel.gameObject.SetActive(false);
	}

	private void OnInfoButtonClick()
	{
		GuiManager.I.ShowDialog<DialogRarityTypesMediator>(this);
	}

	/// <summary>
	/// Scales the pixel offset of every child anchor, active or not, by YRate, but only when the
	/// offset is non-zero and the anchor has no container; for example, (10, -20) with YRate 2
	/// becomes (20, -40). Awake runs once per instance, so offsets are never scaled twice.
	/// </summary>
	private void Awake()
	{
		float yRate = GuiManager.I.YRate;
		UIAnchor[] componentsInChildren = gameObject.GetComponentsInChildren<UIAnchor>(true);
		foreach (UIAnchor uIAnchor in componentsInChildren)
		{
			if (uIAnchor.pixelOffset.sqrMagnitude > 0f && uIAnchor.container == null)
			{
				uIAnchor.pixelOffset = new Vector2(yRate * uIAnchor.pixelOffset.x, yRate * uIAnchor.pixelOffset.y);
			}
		}
	}

	private string GetCellElementId(string prefix, string id)
	{
		return string.Format("{0}_{1}", prefix, id);
	}

	/// <summary>
	/// Carousel factory callback: instantiates the given prefab, or the MarketElement resource when
	/// none is passed, under parent. It then wires the element to the shared texture cache, the
	/// filter, and the buy and present handlers. The key prefix becomes MarketElement_{0}, with a
	/// literal {0} left in place.
	/// </summary>
	public ICarouselItem<BaseDefinition> CreateElementMediator(UnityEngine.GameObject parent, BaseDefinition item, UnityEngine.GameObject pref = null)
	{
		UnityEngine.GameObject gameObject = pref ?? ResourceStorage.Instance.Get<UnityEngine.GameObject>("MarketElement");
		UnityEngine.GameObject elementObject = NGUITools.AddChild(parent, gameObject);
		MarketElementMediator componentInChildren = elementObject.GetComponent<MarketElementMediator>();
		componentInChildren.SetContainer(_container);
		componentInChildren.SetIconCache(TextureLoaderCache);
		GuiMediatorBase.Registrator registrator = CreateRegistrator();
		registrator.AddToKeyPrefix(string.Format("{0}_{1}", "MarketElement", "{0}"));
		componentInChildren.Init(registrator, _filter);
		componentInChildren.OnBuyClick += ElementBuyClick;
		componentInChildren.OnPresentClick += ElementPresentClick;
		FillForCurrentTransform(componentInChildren.transform, new List<IViewModel>
		{
			ViewModel
		});
		return componentInChildren;
	}

	/// <summary>
	/// Scrolls to the tab that holds tyoeId. If the current tab already lists the item and the item
	/// has TryingKeepingSelectedTab, the selection is kept. Otherwise categories are searched in
	/// order and the first tab containing the item wins; a definition with
	/// LookingDescendingSelectedTab has each category's tabs scanned last to first. Throws when no
	/// tab contains the item.
	/// </summary>
	public void ShowItem(string tyoeId, bool shouldBlinking, bool fastRedirect)
	{
		BaseDefinition definition = mDataCenter.Definitions.GetDefinition(tyoeId);
		if (_currentTab != null && _currentCategory != null)
		{
			BaseDefinition def = _currentTab.Items.FirstOrDefault((BaseDefinition i) => i.TypeId == tyoeId);
			if (def != null && def.TryingKeepingSelectedTab)
			{
				GoToItem(def, _currentTab, _currentCategory, fastRedirect, shouldBlinking);
				return;
			}
		}
		foreach (MarketCategoryData marketCategoryData in _data)
		{
			MarketTabData[] array = marketCategoryData.Tabs;
			if (definition != null && definition.LookingDescendingSelectedTab)
			{
				array = array.Reverse().ToArray();
			}
			foreach (MarketTabData marketTabData in array)
			{
				foreach (BaseDefinition baseDefinition in marketTabData.Items)
				{
					if (baseDefinition.TypeId == tyoeId)
					{
						GoToItem(baseDefinition, marketTabData, marketCategoryData, fastRedirect, shouldBlinking);
						return;
					}
				}
			}
		}
		throw new Exception("Element not found: " + tyoeId);
	}

	/// <summary>
	/// When the target tab is already shown and fastRedirect is false, the carousel scrolls with
	/// strength 10. Otherwise it switches the category and tab without resetting to the first
	/// element, then jumps with strength 0.
	/// </summary>
	private void GoToItem(BaseDefinition item, MarketTabData tab, MarketCategoryData category, bool fastRedirect, bool shouldBlinking)
	{
		float strength = 0f;
		if (!fastRedirect && tab == _currentTab && category == _currentCategory)
		{
			strength = 10f;
		}
		else
		{
			SelectCategory(category.CategoryId);
			SelectTab(tab.FilterId, false);
		}
		_carouselHandler.CenterOnItem += CenterOnItem;
		GotoElement(item, strength);
		return;
		// Unsubscribes itself on the first CenterOnItem, so it runs for a single centring;
		// blinking only happens if the element is still visible.
		void CenterOnItem(BaseDefinition _def)
		{
			_carouselHandler.CenterOnItem -= CenterOnItem;
			if (!shouldBlinking)
			{
				return;
			}
			MarketElementMediator elementMediator = _carouselHandler.GetVisibleItem(item) as MarketElementMediator;
			if (elementMediator != null)
			{
				elementMediator.StartBlinking();
			}
		}
	}

	/// <summary>
	/// Opens the packs dialog filtered by the clicked definition's Filter.
	/// </summary>
	private void ElementPresentClick(BaseDefinition obj)
	{
		DialogPacksMediator packsDialog = GuiManager.I.ShowDialog<DialogPacksMediator>();
		packsDialog.Init(obj.Filter);
	}

	private void UpdateBalance()
	{
		mGameBalance.mLabel.text = Locator.GlobalModel.PlayerModel.GameBalance.StringifyValue();
		mRealBalance.mLabel.text = Locator.GlobalModel.PlayerModel.RealBalance.StringifyValue();
		mFoodBalance.mLabel.text = Locator.GlobalModel.PlayerModel.Food.StringifyValue();
	}

	private void HandleOnValueChanged(PlayerModelEvent obj)
	{
		UpdateBalance();
	}

	/// <summary>
	/// Also bound to MarketController.ChangeShopTab. An invalid category/tab pair closes the dialog
	/// unless an item is requested; in that case it only warns and ShowItem searches every tab.
	/// With a category but no tab, SelectTab falls back to the All filter; with nothing given, the
	/// category list opens.
	/// </summary>
	private void ChangeTab(string gotoCaregory = null, string gotoTab = null, string selectItem = null)
	{
		if (!IsTabValid(gotoCaregory, gotoTab))
		{
			string message = string.Format("Category/Tab combination is not valid, category:{0}, tab: {1}", gotoCaregory, gotoTab);
			if (selectItem == null)
			{
				Close();
				DebugLogs.D.LogError("Common", message);
				return;
			}
			DebugLogs.D.LogWarning("Common", message);
		}
		if (selectItem != null)
		{
			ShowItem(selectItem, true, true);
		}
		else if (gotoCaregory != null)
		{
			SelectCategory(gotoCaregory);
			SelectTab(gotoTab);
		}
		else
		{
			SetState(MarketState.ChooseCategory);
		}
	}

	/// <summary>
	/// Returns true when both arguments are null (the category list). A tab without a category is
	/// invalid, and a category alone is valid if it exists in _data. Otherwise the tab FilterId
	/// must exist inside that category, so (Treasures, Gold) is valid only if Treasures has a Gold
	/// tab.
	/// </summary>
	private bool IsTabValid(string gotoCaregory = null, string gotoTab = null)
	{
		if (gotoCaregory == null && gotoTab == null)
		{
			return true;
		}
		if (gotoCaregory == null)
		{
			return false;
		}
		if (_data == null || !_data.Any())
		{
			DebugLogs.D.LogError("Common", "Не проинициализирован маркет. Нет категорий и разделов маркета.");
			return false;
		}
		MarketCategoryData[] data = _data;
		foreach (MarketCategoryData marketCategoryData in data)
		{
			if (marketCategoryData.CategoryId == gotoCaregory)
			{
				if (gotoTab != null)
				{
					MarketTabData[] tabs = marketCategoryData.Tabs;
					foreach (MarketTabData marketTabData in tabs)
					{
						if (marketTabData.FilterId == gotoTab)
						{
							return true;
						}
					}
				}
				else
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Stores the Selected result and the definition on the view model before MarketController
	/// handles the purchase.
	/// </summary>
	private void ElementBuyClick(BaseDefinition productDef)
	{
		TutorialLogger.Instance.LogEvent(TutorialLogger.GetEventId("buy_{0}", productDef));
		ViewModel.Result = DialogResult.Selected;
		ViewModel.SelectedItem = productDef;
		MarketController.I.BuyItem(productDef, false);
	}

	/// <summary>
	/// Each balance button opens Treasures at the matching currency tab.
	/// </summary>
	private void OnGameBalanceClick()
	{
		SelectCategory(MarketCategories.Treasures);
		SelectTab(MarketCategoriesFilters.Gold);
	}

	private void OnRealBalanceClick()
	{
		SelectCategory(MarketCategories.Treasures);
		SelectTab(MarketCategoriesFilters.Reals);
	}

	private void OnFoodBalanceClick()
	{
		SelectCategory(MarketCategories.Treasures);
		SelectTab(MarketCategoriesFilters.Food);
	}

	private void OnTabClick(TabMediator obj)
	{
		// Ignores tab events that arrive after disposal.
		if (!IsDisposed)
		{
			SelectTab(obj.TabId);
		}
	}

	/// <summary>
	/// Marks only the current tab's items as seen and saves; this does nothing in the category
	/// state, where _currentTab is null.
	/// </summary>
	private void MarkElementsKhown()
	{
		if (_currentTab != null)
		{
			MarkTabElementsKnown(_currentTab);
			ViewModel.Save();
		}
	}

	private void MarkTabElementsKnown(MarketTabData tabData)
	{
		foreach (BaseDefinition item in tabData.Items)
		{
			if (item is ObjectDefinition)
			{
				ViewModel.MarkElementKnown(item as ObjectDefinition);
			}
		}
	}

	/// <summary>
	/// Marks every tab of a category, then saves once rather than once per tab.
	/// </summary>
	private void MarkCategoryElementsKhown(MarketCategoryData categoryData)
	{
		foreach (MarketTabData tabData in categoryData.Tabs)
		{
			MarkTabElementsKnown(tabData);
		}
		ViewModel.Save();
	}

	private void OnBackClick()
	{
		ViewModel.Result = DialogResult.Back;
		// Must run before SetState, which clears _currentTab and so would leave nothing to mark.
		MarkElementsKhown();
		SetState(MarketState.ChooseCategory);
		UpdateClawUi();
	}

	private void OnCategoryClick(MarketCategoryMediator obj)
	{
		TutorialLogger.Instance.LogEvent(GetCategoryEventId(obj.CategoryId));
		SelectCategory(obj.CategoryId);
		SelectTab(null);
	}

	private string GetCategoryEventId(string id)
	{
		return string.Format("select_category_{0}", id);
	}

	/// <summary>
	/// Selecting the category that is already open does nothing, so its tabs and scroll position
	/// stay. Otherwise the dialog moves to ChooseProduct, rebuilds the tab strip, shows the info
	/// button only for Dragons and clears _currentTab, so SelectTab must follow before any items
	/// appear. First throws for an unknown id.
	/// </summary>
	private void SelectCategory(string categoryId)
	{
		if (_currentCategory != null && _currentCategory.CategoryId == categoryId)
		{
			return;
		}
		if (categoryId == MarketCategories.Treasures)
		{
			EventTracker.SendCheckoutEvent();
		}

		NGUITools.SetActive(mInfoButton.gameObject, categoryId == MarketCategories.Dragons);
		mTabGroup.Clear();
		SetState(MarketState.ChooseProduct);
		MarketCategoryData marketCategoryData = _data.First((MarketCategoryData obj) => obj.CategoryId == categoryId);
		string resourceName = "IconTab";
		_currentCategory = marketCategoryData;
		_currentTab = null;
		MarketTabData[] tabs = marketCategoryData.Tabs;
		foreach (MarketTabData marketTabData in tabs)
		{
			TabMediator tabMediator = mTabGroup.AddTab(CreateTabMediator(resourceName, mTabGroup.gameObject).Init(marketTabData.FilterId,
				marketTabData.IconId, marketTabData.Name, numbers: 1, showName: !marketTabData.HideLabel));
			tabMediator.OnTabSelected += OnTabClick;
		}
		mTabGroup.Resize();
		UpdateClawUi();
	}

	/// <summary>
	/// Returns early when the tab is already current, unless force is set; a null tab means the All
	/// filter. Items are narrowed to non-object definitions or buyable objects, resorted and given
	/// to the carousel. With gotoZero it scrolls to index 0, or, for the Dragons all tab during an
	/// egg sale, to the first dragon index with a -100 offset. Requires _currentCategory to be set.
	/// </summary>
	private void SelectTab(string tabId = null, bool gotoZero = true, bool force = false)
	{
		if (!force && _currentTab != null && _currentTab.FilterId == tabId)
		{
			return;
		}
		tabId = tabId ?? MarketCategoriesFilters.All;
		SetTabSelected(tabId);
		_currentTab = _currentCategory.Tabs.First((MarketTabData tab) => tab.FilterId == tabId);
		BaseDefinition[] items = _currentTab.Items.Where((BaseDefinition definition) => !(definition is ObjectDefinition) || mDataCenter.Definitions.IsBuyable(definition.TypeId)).ToArray();
		Use<IMarketInitializer>().Resort(items);
		_carouselHandler.SetItems(items);
		if (gotoZero)
		{
			if (_currentCategory.CategoryId == MarketCategories.Dragons && tabId == "all" && ViewModel.AnyEggSale())
			{
				_carouselHandler.GotoElement(ViewModel.FindFirstDragonIndex(items), 0f, -100f);
			}
			else
			{
				_carouselHandler.GotoElement(0, 0f, 0f);
			}
		}
		UpdateClawUi();
	}

	/// <summary>
	/// Detaches OnTabClick during the selection made in code, so any OnTabSelected raised by Select
	/// does not call back into SelectTab.
	/// </summary>
	private void SetTabSelected(string tabName)
	{
		TabMediator tab = mTabGroup.GetTab(tabName);
		tab.OnTabSelected -= OnTabClick;
		tab.Select();
		tab.OnTabSelected += OnTabClick;
	}

	/// <summary>
	/// Sends Start to every stretch and anchor below the dialog so layouts recompute for the new
	/// state. ChooseCategory shows mState0, clears tabs and tweens and forgets the selection;
	/// ChooseProduct shows mState1. Both bottom-bar offsets are scaled by YRate.
	/// </summary>
	private void SetState(MarketState state)
	{
		List<Component> layoutComponents = new List<Component>();
		layoutComponents.AddRange(gameObject.GetComponentsInChildren<UIStretch>(true));
		layoutComponents.AddRange(gameObject.GetComponentsInChildren<UIAnchor>(true));
		foreach (Component item in layoutComponents)
		{
			item.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
		}
		_state = state;
		float yRate = GuiManager.I.YRate;
		if (state == MarketState.ChooseCategory)
		{
			NGUITools.SetActive(mState0, true);
			NGUITools.SetActive(mState1, false);
			mTabGroup.Clear();
			NGUIHelper.RemoveAllTweens(mState0);
			mBottomBar.pixelOffset.y = -385f * yRate;
			_currentTab = null;
			_currentCategory = null;
		}
		else if (state == MarketState.ChooseProduct)
		{
			NGUITools.SetActive(mState0, false);
			NGUITools.SetActive(mState1, true);
			mBottomBar.pixelOffset.y = -327f * yRate;
		}
		else
		{
			throw new Exception("Unknown market state " + state);
		}
		NGUITools.SetActive(mBottomBar.gameObject, ShowBottomBar || state == MarketState.ChooseProduct);
	}

	private TabMediator CreateTabMediator(string prefabName, UnityEngine.GameObject parent)
	{
		UnityEngine.GameObject original = ResourceStorage.Instance.Get<UnityEngine.GameObject>(prefabName);
		UnityEngine.GameObject gameObject = NGUITools.AddChild(parent, original);
		TabMediator componentInChildren = gameObject.GetComponent<TabMediator>();
		return componentInChildren;
	}

	/// <summary>
	/// Puts a MarketCategoryCell instance under the placeholder's parent at the placeholder's world
	/// position, then destroys the placeholder.
	/// </summary>
	private MarketCategoryMediator CreateCategoryMediator(UnityEngine.GameObject placeHolder)
	{
		UnityEngine.GameObject gameObject = placeHolder.transform.parent.gameObject;
		UnityEngine.GameObject original = ResourceStorage.Instance.Get<UnityEngine.GameObject>("MarketCategoryCell");
		UnityEngine.GameObject cellObject = NGUITools.AddChild(gameObject, original);
		cellObject.transform.position = placeHolder.transform.position;
		NGUITools.Destroy(placeHolder);
		return cellObject.GetComponent<MarketCategoryMediator>();
	}

	/// <summary>
	/// Treasures never shows a badge. For other categories it counts distinct definitions across
	/// all tabs that the view model flags as new and that are buyable object definitions. The
	/// dictionary keeps an item listed in two tabs from counting twice, so one new item in both the
	/// all tab and another tab gives 1.
	/// </summary>
	private int GetNewCounter(MarketCategoryData category)
	{
		if (category.CategoryId == MarketCategories.Treasures)
		{
			return 0;
		}
		Dictionary<BaseDefinition, bool> seenDefinitions = new Dictionary<BaseDefinition, bool>();
		int newCount = 0;
		MarketTabData[] tabs = category.Tabs;
		foreach (MarketTabData marketTabData in tabs)
		{
			BaseDefinition[] items = marketTabData.Items;
			foreach (BaseDefinition baseDefinition in items)
			{
				if (!seenDefinitions.ContainsKey(baseDefinition))
				{
					seenDefinitions[baseDefinition] = true;
					if (ViewModel.ShouldAddNewLable(baseDefinition) && baseDefinition is ObjectDefinition && (baseDefinition as ObjectDefinition).Buyable)
					{
						newCount++;
					}
				}
			}
		}
		return newCount;
	}

	/// <summary>
	/// Sets the Back result first, then closes from the category list or when back is set to close;
	/// otherwise it returns to the category list.
	/// </summary>
	public void OnSurrenderPressed()
	{
		ViewModel.Result = DialogResult.Back;
		if (_state == MarketState.ChooseCategory || _backButtonIsClose)
		{
			Close();
		}
		else
		{
			OnBackClick();
		}
	}

	public override ViewType ViewType => ViewType.Dialog;

	/// <summary>
	/// Restores the fall-through camera before the base close.
	/// </summary>
	public override void Close()
	{
		SwitchCamera(true);
		base.Close();
	}

	/// <summary>
	/// Marks the open tab's items known and saves before teardown; the null checks allow for a
	/// global or player model that no longer exists.
	/// </summary>
	protected override void OnDispose()
	{
		MarkElementsKhown();
		if (((Locator.GlobalModel != null) ? Locator.GlobalModel.PlayerModel : null) != null)
		{
			Locator.GlobalModel.PlayerModel.OnValueChanged -= HandleOnValueChanged;
		}
		base.OnDispose();
		if (_carouselHandler != null)
		{
			_carouselHandler.Dispose();
		}
		MarketController.I.CloseDialog -= Close;
		MarketController.I.ChangeShopTab -= ChangeTab;
		NotificationCenter.DefaultCenter.RemoveObserver(this, typeof(ITimeRangedEventListener));
		SwitchCamera(true);
		Use<IMarketNewLabelHandler>().Updated -= UpdateNewItemCounters;
		if (TextureLoaderCache != null)
		{
			TextureLoaderCache.Dispose();
		}
	}

	/// <summary>
	/// Toggles UICamera.fallThrough only when this dialog controls the camera and the active state
	/// would actually change.
	/// </summary>
	private void SwitchCamera(bool value)
	{
		UnityEngine.GameObject fallThrough = UICamera.fallThrough;
		if (_controlCamera && fallThrough != null && fallThrough.activeSelf != value)
		{
			NGUITools.SetActive(fallThrough, value);
		}
	}

	private void GotoElement(BaseDefinition item, float strength)
	{
		_carouselHandler.GotoElement(item, strength);
	}

	/// <summary>
	/// Reads the changed model from the obj key. A claw event refreshes the claw panel and reloads
	/// the current tab, and once the event is used it opens the trader congratulations unless that
	/// dialog is already current. Any other model has pack definitions stripped from the current
	/// tab's Items, written back onto the tab object, before the tab is reloaded with force.
	/// </summary>
	public void Notify(NotificationCenter.Notification notification)
	{
		object obj = notification.Data["obj"];
		if (obj is ClawEventModel)
		{
			ClawEventModel clawEventModel = (ClawEventModel)obj;
			UpdateClawUi();
			if (_currentCategory != null && _currentTab != null)
			{
				SelectTab(_currentTab.FilterId, force: true);
			}
			if (clawEventModel.IsUsed && !(GuiManager.I.Dialog.Current is DialogGoldenClawTraiderMediator))
			{
				GuiManager.I.ShowDialog<DialogGoldenClawTraiderMediator>().InitBuyCongratulations(clawEventModel);
			}
		}
		else
		{
			if (_currentCategory != null && _currentTab != null)
			{
				_currentTab.Items = _currentTab.Items.Where((BaseDefinition _item) => !(_item is PackDefinition)).ToArray();
				SelectTab(_currentTab.FilterId, force: true);
			}
		}
	}

	/// <summary>
	/// The hardware back button takes the same path as OnSurrenderPressed.
	/// </summary>
	public void OnBackButton()
	{
		OnSurrenderPressed();
	}
}
