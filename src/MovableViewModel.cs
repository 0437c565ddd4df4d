// Map object screen view model: the object the screen shows, how the screen was left, moving it to another archipelago, and the shared-logic actions its buttons run.
using System;
using System.Collections.Generic;
using System.Linq;

public class MovableViewModel : ViewModelBase, IMovableViewModel
{
	private IMapObjectView _mapView;

	public MovableViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
	{
	}

	public SelecectedMapObjectResult SelectResult { get; set; }

	public IMapObjectView MapView
	{
		get { return _mapView; }
	}

	public void InitMapView(IMapObjectView view)
	{
		_mapView = view;
	}

	public string MigrationTargetArchipelago
	{
		get { return _container.Use<IObjectTransferService>().MigrationTargetArchipelago; }
	}

	/// <summary>The building stands on the island that is being given up and must move to the other archipelago.</summary>
	public bool NeedToMoveBuilding
	{
		get
		{
			return _mapView != null && _container.IsRegistred<IMarketHelper>() && _container.Use<IMarketHelper>().GetNeedToMoveBuildings().Contains(_mapView.Model.ItemId);
		}
	}

	public void PutObject(IMovableObject objectToMove, string toArchipelagoId)
	{
		_container.Use<IObjectTransferService>().PutObject(objectToMove, toArchipelagoId);
	}

	/// <summary>A running process whose speed-up costs nothing.</summary>
	public bool IsSpeedUpFree()
	{
		var speedUp = _mapView == null ? null : _mapView.Model as ISpeedUpCompatible;
		return speedUp != null && speedUp.WaitTime.TotalSeconds > 0 && speedUp.Cost == 0;
	}

	public void BuyNextState(IObjectModel model)
	{
		SharedLogicCommands.BuyNextState(model.ItemId, model.StateId + 1, model.TypeId);
	}

	public void CleanObstacle(IMapObjectModel model, bool forRealBalance)
	{
		_container.Use<ISharedController>().OnAction("clean_obstacle", new Dictionary<string, object>
		{
			{ "item_id", model.ItemId },
			{ "clean_for_real", forRealBalance }
		});
	}
}
