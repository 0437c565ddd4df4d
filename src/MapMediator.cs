/*
 * Turns map model changes into map views and local notifications. The constructor subscribes to
 * the model's created and removed events. On creation it schedules completion notifications for
 * timed states, builds a view through the factory and adds it to the map view. It also wires farm
 * and nursery views so their timer visibility and effects follow the crop and dragon views they
 * hold. On removal it detaches and destroys the matching view.
 */
using System;
using System.Collections.Generic;

public partial class MapMediator : ServiceBase
{
    private readonly IMapModel _mapModel;
    private readonly MapView _mapView;
    private readonly IMapFactory _factory;

    public MapMediator(IMapModel mapModel, MapView mapView, IMapFactory factory)
    {
        _mapModel = mapModel;
        _mapView = mapView;
        _factory = factory;

        // Only objects announced after this subscription get views, unless the model resends its
        // creation events.
        _mapModel.OnObjectCreated += OnObjectCreated;
        _mapModel.OnObjectRemoved += OnObjectRemoved;
    }

    private void OnObjectCreated(GameModelEvent _event)
    {
        MapObjectModel model = _mapModel.GetObjectModel(_event.Id);

        if (model is BreedingPlaceMapObjectModel && model.StateId == (int) BaseObjectStates.CLOSED)
        {
            // Only a positive remaining time schedules a notification; an already expired breeding
            // place gets none.
            double timeLeft = model.StateExpiresDate - TimeProvider.Instance.GetTime();
            if (timeLeft > 0)
            {
                NotificationManager.Instance.MakeNotification(NotificationType.SELECTION_COMPLETE, model.ItemId, null, timeLeft);
            }
        }
        if (model.Definition.Buyable && model.StateId == (int)BaseObjectStates.HABITAT_UNDER_CONSTR)
        {
            double timeLeft = model.StateExpiresDate - TimeProvider.Instance.GetTime();
            if (timeLeft > 0)
            {
                NotificationManager.Instance.MakeNotification(NotificationType.BUILDING_COMPLETE, model.ItemId, model.Definition.Name, timeLeft);
            }
        }

        if (model is HabitatMapObjectModel)
        {
            HabitatMapObjectModel habitat = model as HabitatMapObjectModel;
            if (model.StateId == (int)BaseObjectStates.HABITAT_BUILDED
                || model.StateId == (int)BaseObjectStates.HABITAT_LEVEL_UP)
            {
                double timeLeft = 0;
                // A zero rate would divide by zero, so timeLeft stays 0 and no notification is
                // made. Otherwise the fill moment is CashChangedTime plus the missing cash divided
                // by the per-minute rate, in milliseconds. For example, MaxCash 100, TempCash 40
                // and Rate 2 give 60 / 2 * 60000 = 1,800,000 ms after CashChangedTime, minus now.
                if (habitat.Rate != 0)
                {
                    timeLeft = (habitat.CashChangedTime.AddMilliseconds((habitat.MaxCash - habitat.TempCash) / habitat.Rate * 60000d) - DateTime.Now).TotalMilliseconds;
                }
                if (timeLeft > 0)
                {
                    NotificationManager.Instance.MakeNotification(NotificationType.HABITAT_FULL, habitat.ItemId, habitat.Definition.Name, timeLeft);
                }
            }
        }

        // The cast throws if the factory returns anything other than a MapObjectView. The view
        // joins the map view before Init runs.
        MapObjectView mov = (MapObjectView)_factory.CreateView(model);
        _mapView.AddObjectView(mov);
        mov.Init(delegate(IObjectView v)
        {
            // Runs when Init calls back; only obstacle views need their substitution dragons set.
            if (mov is DragonObstacleMapObjectView)
            {
                (mov as DragonObstacleMapObjectView).SetSubstitutionDragons();
            }
            return;
        });

        FarmMapObjectView farmView = mov as FarmMapObjectView;
        if(farmView != null)
        {
            // The crop view is looked up each time the event fires, not when the farm view is
            // created. A CropId of 0 means the farm has no crop.
            farmView.OnTimerVisibilityChanged += delegate(bool _visible)
            {
                FarmMapObjectModel farmModel = farmView.Model as FarmMapObjectModel;
                if(farmModel != null)
                {
                    int cropId = farmModel.CropId;
                    if(cropId == 0)
                    {
                        return;
                    }
                    CropObjectView cropView = _mapView.GetView(cropId) as CropObjectView;
                    if (cropView != null)
                    {
                        cropView.SetTimerVisible(_visible);
                    }
                }
                return;
            };
        }

        NurseryMapObjectView nurseryView = mov as NurseryMapObjectView;
        if (nurseryView != null)
        {
            // Mirrors the nursery's timer visibility onto every dragon it holds that currently has
            // a view.
            nurseryView.OnTimerVisibilityChanged += delegate(bool _visible)
            {
                NurseryMapObjectModel nurseryModel = nurseryView.Model;
                if (nurseryModel != null)
                {
                    List<int> dragonsId = nurseryModel.DragonsId;
                    foreach (int dragonId in dragonsId)
                    {
                        ObjectView dragonView = _mapView.GetView(dragonId) as ObjectView;
                        if (dragonView != null)
                        {
                            dragonView.SetTimerVisible(_visible);
                        }
                    }
                }
                return;
            };
            
            nurseryView.OnViewEffectsCreated += delegate()
            {
                NurseryMapObjectModel nurseryModel = nurseryView.Model;
                if (nurseryModel != null)
                {
                    List<int> dragonsId = nurseryModel.DragonsId;
                     
                    // Each effect is switched on when at least one dragon view is in the matching
                    // state. This handler only switches effects on and never off.
                    bool shouldAddEggEffect = false;
                    foreach (int dragonId in dragonsId)
                    {
                        ObjectView dragonView = _mapView.GetView(dragonId) as ObjectView;
                        if (dragonView != null)
                        {
                            shouldAddEggEffect |= (dragonView.Model.StateId == (int)BaseObjectStates.EGG_UNDER_INCUBATION);
                        }
                    }
                    if (shouldAddEggEffect)
                    {
                        nurseryView.SetEggEffect(true);
                    }

                    bool shouldAddGrowthEffect = false;
                    foreach (int dragonId in dragonsId)
                    {
                        ObjectView dragonView = _mapView.GetView(dragonId) as ObjectView;
                        if (dragonView != null)
                        {
                            shouldAddGrowthEffect |= (dragonView.Model.StateId == (int)BaseObjectStates.DRAGON_BABY);
                        }
                    }
                    if (shouldAddGrowthEffect)
                    {
                        nurseryView.SetGrowthEffect(true);
                    }
                }
                return;
            };
        }
    }

    private void OnObjectRemoved(GameModelEvent _event)
    {
        // The lookup may return null, which is still passed to RemoveObjectView; only a found view
        // is destroyed.
        ObjectView oldMov = _mapView.GetView(_event.Id) as ObjectView;

        _mapView.RemoveObjectView(oldMov);

        if (oldMov != null)
        {
            oldMov.Destroy();
        }
    }
}
