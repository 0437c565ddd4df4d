/*
 * Drives the timed button for an island that is being built up or summoned. The constructor
 * subscribes to object creation, so a newly placed island triggers Update. Update re-finds the
 * island and moves its state-change subscription, so each state change re-runs Update until the
 * island leaves those states and the button hides. Unsubscribe must be called to drop both
 * subscriptions.
 */
using System;
using System.Linq;


public class IslandButtonSource : BaseButtonSource
{
    private IslandObjectModel _islandModel;

    public IslandButtonSource()
    {
        IGameObjectsModel gameObjectsModel = Locator.GlobalModel.GameObjectsProxy;

        gameObjectsModel.OnObjectCreated += OnObjectCreated;
    }

    public override string TimeLeft
    {
        get
        {
            if (_islandModel != null)
            {
                if (_islandModel.StateId == IslandObjectStates.Buildup)
                {
                    // During Buildup the remaining time is formatted from total milliseconds.
                    // During Summon a localized word replaces the timer, and any other state, or
                    // no island, gives null.
                    return ToolHelper.StringifyTime(Convert.ToInt64(_islandModel.GetTimeLeft().TotalMilliseconds),
                                                    ToolHelper.SHORT_TIME_SCHEMA);
                }

                if (_islandModel.StateId == IslandObjectStates.Summon)
                {
                    return Locale.Instance.GetString("summon");
                }
            }

            return null;
        }
    }
    
    public override void Update()
    { 
        if (_islandModel != null)
        {
            // Detaches from the old model before searching, so a replaced island stops calling
            // back into this source.
            _islandModel.OnStateIdChanged -= OnIslandStateIdChanged;
        }
        
        _islandModel = GetIslandModel();

        // Stays hidden outside the local map even when an island qualifies. _islandModel is still
        // kept in that case, so OnClick can act on it.
        IsVisible = _islandModel != null && SocialManager.Instance.MapState == MapSocialState.LOCAL_MAP;

        if (IsVisible)
        {
            // Removing before adding leaves exactly one handler when the search returns the same
            // model as before.
            _islandModel.OnStateIdChanged -= OnIslandStateIdChanged;
            _islandModel.OnStateIdChanged += OnIslandStateIdChanged;
        }

        IconKey = "icon_island";
        // Both keys are reassigned on every Update; LayoutSpriteName therefore notifies each time.
        LayoutSpriteName = "icon_gift_lent_blue";
    }

    public override void OnClick()
    {
        if (_islandModel == null)
        {
            return;
        }

        if (_islandModel.StateId == IslandObjectStates.Buildup)
        {
            // A Buildup island opens the market for its own type id, while a Summon island is
            // bought directly.
            GuiManager.I.ShowDialog<DialogMarketMediator>()
                      .Init(null, null, _islandModel.TypeId, true);
        }
        else if (_islandModel.StateId == IslandObjectStates.Summon)
        {
            MarketController.I.BuyItem(_islandModel.TypeId);
        }
    }

    public override void Unsubscribe()
    {
        IGameObjectsModel gameObjectsModel = Locator.GlobalModel.GameObjectsProxy;

        gameObjectsModel.OnObjectCreated -= OnObjectCreated;

        if (_islandModel != null)
        {
            _islandModel.OnStateIdChanged -= OnIslandStateIdChanged;
            _islandModel = null;
        }
    }
    
    private IslandObjectModel GetIslandModel()
    {
        IGameObjectsModel gameObjectsModel = Locator.GlobalModel.GameObjectsProxy;

        // Definitions are checked in order, and only the first placed instance of each island type
        // is examined; the first one found in Buildup or Summon wins.
        foreach (IslandDefinition islandDefinition in Locator.Def.Islands)
        {
            if (gameObjectsModel.HasItemOfType(islandDefinition.TypeId))
            {
                System.Collections.Generic.List<int> islands_identiffiers = gameObjectsModel.GetItemsIdByType(islandDefinition.TypeId);
                if (islands_identiffiers.Count > 0)
                {
                    int island_identiffier = islands_identiffiers.First();

                    IslandObjectModel islandObjectModel = (IslandObjectModel)gameObjectsModel.GetObjectModel(island_identiffier);
                    if (islandObjectModel != null)
                    {
                        if (islandObjectModel.StateId == IslandObjectStates.Buildup || islandObjectModel.StateId == IslandObjectStates.Summon)
                        {
                            return islandObjectModel;
                        }
                    }
                }
            }
        }

        return null;
    }
    
    private void OnIslandStateIdChanged(ObjectModelStateChangedEvent obj)
    {
        Update();
    }

    private void OnObjectCreated(GameModelEvent obj)
    {
        IGameObjectsModel gameObjectsModel = Locator.GlobalModel.GameObjectsProxy;

        // Only creations that produce an island model re-run Update; other new objects are
        // ignored.
        if (gameObjectsModel.GetObjectModel(obj.Id) is IslandObjectModel)
        {
            Update();
        }
    }
}
