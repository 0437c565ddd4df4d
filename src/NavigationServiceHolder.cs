/*
 * Tracks the current archipelago and island and moves the map to a chosen object. SelectObject
 * stores a pending item id. If the item is on the current archipelago, it closes the map screen
 * and selects the item at once; otherwise it switches archipelago and island and retries from the
 * callback that runs once all game objects are recreated. The pending id stays set until
 * SelectMapObjectInternal shows the hint, so SelectInProgress reports a selection still waiting on
 * a view or a switch.
 */
using System;
using System.Linq;


public class NavigationServiceHolder : ServiceBase, INavigationService
{

	private int _currentIslandId;

	public const string Default = "archipelago_1";

	public NavigationServiceHolder()
	{
        CurrentArchipelago = Default;

        // -1 means no island is chosen; IslandNotSelected checks for any negative id.
        CurrentIslandId = -1;
	}

    public bool IslandNotSelected
    {
        get { return CurrentIslandId < 0; }
    }

    public string CurrentArchipelago { get; private set; }

	public int CurrentIslandId
    {
        get { return _currentIslandId; }
        set { _currentIslandId = value; }
    }


    public bool IsDefaultArchipelago
    {
        get
        {
            return CurrentArchipelago == Default;
        }
    }

    private int? _itemIdToSelect = null;
    private string _highlightElementName = null;

    public bool TryNavigateToMapObject()
    {
        // Returns false when no id is pending or no view exists for it, and true once selection
        // has run or been deferred until the view is initialised.
        return _itemIdToSelect.HasValue && SelectMapObject(_itemIdToSelect.Value);
    }

    private void SetTargetViewId(int? itemId)
    {
        _itemIdToSelect = itemId;
    }

    private bool SelectMapObject(int itemId)
    {
        var mapItemView = Use<IMapView>().GetView(itemId);
        if (mapItemView == null)
            return false;

        if (mapItemView.Initialized)
        {
            this.SelectMapObjectInternal(mapItemView);
        }
        else
        {
            // Deferred until the view finishes initialising; SelectMapObjectInternal unsubscribes
            // itself, so it runs only once.
            mapItemView.OnInitDone += SelectMapObjectInternal;
        }

        return true;
    }

    private void SelectMapObjectInternal(IObjectView view)
    {
        view.OnInitDone -= SelectMapObjectInternal;
        Use<IQuestHintPool>().ShowMapObjectView(new [] {view}, true, _highlightElementName);
        // Clearing the pending id ends SelectInProgress.
        _itemIdToSelect = null;
    }

    public bool SelectInProgress
    {
        get { return _itemIdToSelect != null; }
    }

	public bool BlockCameraMoveOnChangeScene { get; set; }

    public bool IsSwithchingArchipelagoProcess { get; private set; }

    public bool SelectObject(int? itemId, string highlightElementName = "")
    {
        // A null id clears any pending selection and returns false. The method returns true only
        // for an item on the current archipelago; the cross-archipelago path always returns false
        // even though selection follows the switch.
        this.SetTargetViewId(itemId);
        if (itemId == null)
            return false;

        _highlightElementName = highlightElementName;

        var nav = Use<INavigationService>();
        var navigationCurrent = nav.CurrentArchipelago;

        if (Use<IDataCenter>().ArchipelagosIndex.HasItem(navigationCurrent, itemId.Value))
        {
            Use<IScreenMapServices>().CloseMap();
            return TryNavigateToMapObject();
        }
        else
        {
            var type = Use<ISharedLogicQuery>().Map.GetArchipelagoIdByItemId(itemId.Value);
            var newIslandId = Use<ISharedLogicQuery>().Map.GetIslandByItemId(itemId.Value);

            // Set before switching; only ClearCameraBlock resets it.
            BlockCameraMoveOnChangeScene = true;
            nav.CurrentIslandId = newIslandId;
            nav.SwitchArchipelago(type, () => TryNavigateToMapObject());
        }

        return false;
	}

    public void AskAboutArchipelagAndTransferToMapObject(int mapItem, Action onTransfer)
    {
        // If the item is already on the current archipelago, onTransfer runs at once; otherwise a
        // yes/no dialog asks first and onTransfer runs only on confirm. No switching happens here.
        var isExists = this.Use<IDataCenter>().ArchipelagosIndex.HasItem(CurrentArchipelago, mapItem);
        if (isExists)
        {
            onTransfer();
            return;
        }
        var dialog = Use<IGuiManager>().ShowDialog<DialogYesNoMediator>();

        dialog.OnConfirm += b => onTransfer();
        dialog.InitYesNo(Locale.Instance.GetString("need_go_to_dragon_on_another_arch_title"),
            Locale.Instance.GetString("need_go_to_dragon_on_another_arch"), Locale.Instance.GetString("go_to"), Locale.Instance.GetString("close"));
    }

    public void InitArchipelago(string archipelago)
    {
        // Sets the archipelago without recreating objects and resets the island to none.
        CurrentArchipelago = archipelago;
        CurrentIslandId = -1;
    }

    public void SwitchArchipelago(string typeId, Action callBack = null)
    {
        // IsSwithchingArchipelagoProcess stays true until RecreateAll calls back; only then is the
        // loading dialog closed and callBack run.
        SwitchArchipelagoWithoutResettingView(typeId);

        Use<IGameObjectsMediator>().RecreateAll(() =>
        {
            Use<ISharedController>().OnSwitchArchipelago();
            Use<IGuiManager>().CloseLoadingDialog();
            IsSwithchingArchipelagoProcess = false;
            
            if (callBack != null)
                callBack();
        });
    }

	public void SwitchArchipelagoWithoutResettingView(string typeId)
	{
        IsSwithchingArchipelagoProcess = true;
        CurrentArchipelago = typeId;
	}

    public void EndLoadingScene()
    {
        IsSwithchingArchipelagoProcess = false;
    }

	public void ClearCameraBlock()
	{
		BlockCameraMoveOnChangeScene = false ;
	}

    public void UpdateCurrentIsland()
    {
        // Nothing changes until IDataCenter is registered in the container.
        if (!Container.IsRegistred<IDataCenter>())
            return;

        var allArchipelagos = Use<IDataCenter>().Definitions.Archipelagos;
        var archipelagoIslands = Use<IDataCenter>().ModelsPool.Islands
            .Where(x => allArchipelagos[CurrentArchipelago].Contains(x.Definition));

        // Picks the island of the current archipelago nearest the camera's look point on the
        // ground plane, with Center.y used as the z coordinate. The strict comparison keeps the
        // first island on a tie, and with no islands the current id is kept.
        var lookToPoint = Use<ICameraPlaneMover>().LookToPoint;
        var minDistance = float.MaxValue;
        IslandObjectModel nearestIsland = null;
        foreach (var island in archipelagoIslands)
        {
            var curDistance = UnityEngine.Vector3.Distance(lookToPoint, new UnityEngine.Vector3(island.Definition.Center.x, 0, island.Definition.Center.y));
            if (curDistance >= minDistance)
                continue;

            minDistance = curDistance;
            nearestIsland = island;
        }

        if (nearestIsland != null)
            this._currentIslandId = nearestIsland.ItemId;
    }
}
