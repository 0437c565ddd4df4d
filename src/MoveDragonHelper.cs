/*
 * Checks whether a dragon has anywhere to go before running the caller's action. When
 * DragonPlacingToolHelper finds no items for the dragon, it asks the player instead. On confirm,
 * it either opens the habitat market filtered to the dragon's element or reports that the habitat
 * limit for the player's level is reached. Each static Move builds a new helper, so the dragon and
 * dialog fields belong to one request.
 */
using Common.Models;
public class MoveDragonHelper : ServiceBase, IMoveDragonService
{
    private DataCenter mDataCenter;
    
    private MapView mMapView;

    private DragonObjectModel mDragon;

    private DialogYesNoMediator mYesNoDialog;
    
    /// <summary>
    /// As the container's IMoveDragonService, it takes the data center and map view it holds.
    /// </summary>
    private MoveDragonHelper()
    {
    }

    public void Move(IMovableObject _dragon, System.Action _action, System.Action _onShowMapAction = null)
    {
        // The data center and map view come from the service container here and are passed to the
        // static Move.
        Move((DataCenter)Use<IDataCenter>(), (MapView)Use<IMapView>(), (DragonObjectModel)_dragon, _action);
    }

    private MoveDragonHelper(
        DataCenter _dataCenter, 
        MapView _mapView
    ) {
        mDataCenter = _dataCenter;
        mMapView = _mapView;
    }
    
    public static void Move(DataCenter _dataCenter, MapView _mapView, DragonObjectModel _dragon, System.Action _action)
    {
        new MoveDragonHelper(_dataCenter, _mapView).Move(_dragon, _action);
    }
    
    private void Move(DragonObjectModel _dragon, System.Action _action)
    {
        mDragon = _dragon;
        
        // An empty result means the action is withheld and the player gets the yes/no dialog
        // instead.
        if (DragonPlacingToolHelper.FindEffectItems(mDataCenter, mMapView, mDragon).Count == 0)
        {
            mYesNoDialog = GUIManager.I.Dialog.ShowDialog<DialogYesNoMediator>(null, ShowMethod.AddFront, null);
            mYesNoDialog.OnConfirm += OnYesNoDialogConfirm;
            mYesNoDialog.OnCancel += OnYesNoDialogCancel;
            mYesNoDialog.InitYesNo(
                Locale.Instance.GetString("no_place_title"),
                Locale.Instance.GetString("no_place"),
                "buy_button",
                "close"
            );
        }
        else
        {
            _action();
        }
    }

    void OnYesNoDialogConfirm(bool _b)
    {
        // Detaches both handlers and clears the dialog field before deciding what to show.
        OnYesNoDialogCancel();
        int _plyResiencesMaxAmount = mDataCenter.Definitions.LevelItemsCount.MaxAmount(
            "habitat", mDataCenter.PlayerModel.Level);
        int _habitatsAmount = 0;
        // Sums placed objects over every habitat type id and compares the total with the per-level
        // maximum. Reaching the maximum, not only exceeding it, shows the limit message.
        foreach (string _objectTypeId in mDataCenter.Definitions.MapItemTypes["habitat"])
        {
            _habitatsAmount += mDataCenter.MapProxy.NumObjectsOfType(_objectTypeId);
        }

        if (_habitatsAmount >= _plyResiencesMaxAmount)
        {
            OpenMessage();
        }
        else
        {
            OpenMarket();
        }
    }

    private void OnYesNoDialogCancel()
    {
        mYesNoDialog.OnConfirm -= OnYesNoDialogConfirm;
		mYesNoDialog.OnCancel -= OnYesNoDialogCancel;
		mYesNoDialog = null;
    }

    private void OpenMarket()
    {
        DragonDefinition _dragonDef = mDragon.Definition as DragonDefinition;
        int _temp = _dragonDef.ElementTypes;
        int _index = 0;
        if (_temp == 0)
        {
            throw new System.ArgumentException("Dragon elementTypes must be greather than or equal to 0!");
        }
        // Finds the lowest set element bit. For ElementTypes 12 (binary 1100) the loop shifts
        // twice, giving index 2 and filter 4, so the market is filtered by that first element
        // only.
        while ((_temp & 1) == 0)
        {
            _temp >>= 1;
            _index++;
        }			
        int _filter = 1 << _index;
        GUIManager.I.Screen.ShowMainScreen();
        DialogMarketMediator _message = GUIManager.I.Dialog.ShowDialog<DialogMarketMediator>(null, ShowMethod.CloseOthers, null);
        _message.Init(MarketCategories.Habitats, MarketCategoriesFilters.ToFilter(_filter), null, true, true);
    }

    private void OpenMessage()
    {
        DialogYesNoMediator _message = GUIManager.I.Dialog.ShowDialog<DialogYesNoMediator>(null, ShowMethod.AddFront, null);
        _message.InitOK(
            Locale.Instance.GetString("habitats_maximum_exceeded_header"),
            Locale.Instance.GetString("habitats_maximum_exceeded"),
            "close", 
            false
        );
    }
}
