/*
 * Keeps the client-side registry of dragons, crops and islands, built from context events under
 * the "map" root and announced to views through events. HandleContextEvent routes each property
 * path to a handler that validates the payload, builds the model through the factory and stores it
 * in _items by ItemId before raising OnObjectCreated. A null payload removes a model:
 * OnObjectRemoved is raised first, then the model is destroyed. A separate type index (_typeHash),
 * fed by item_type_index paths, maps type ids to item ids and backs the type queries. Islands also
 * feed the world bounds model, and dragon names are reserved and released in the name generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class GameObjectsModel : AContextEventHandler, IGameObjectsModel
{
    /// <summary>
    /// Every stored model keyed by ItemId; handlers add to it only after their duplicate-id checks,
    /// and entries leave it only through RemoveModel.
    /// </summary>
    private readonly Dictionary<int, IObjectModel> _items = new Dictionary<int, IObjectModel>();

    private readonly Definitions _defs;
    private readonly ObjectModelFactory _factory;
    private readonly NameGenerator _nameGenerator;
    private readonly IWorldBoundsModel _worldBoundsModel;

    public event Action<GameModelEvent> OnObjectCreated;
    public event Action<GameModelEvent> OnObjectRemoved;
    public event Action<GameModelEvent> OnIslandCreated;
    public event Action<string> OnItemsChange;

    /// <summary>
    /// Maps each type id to its item ids. The bool is always written as true, so an id present in
    /// the inner dictionary counts as owned. The whole map is replaced when the full index is
    /// nulled.
    /// </summary>
    private Dictionary<string, Dictionary<int, bool>> _typeHash = new Dictionary<string, Dictionary<int, bool>>();

    public GameObjectsModel(IServiceContainer container, Definitions defs, ObjectModelFactory factory, IWorldBoundsModel worldBoundsModel) : base(container)
    {
        _defs = defs;
        _factory = factory;
        _nameGenerator = new NameGenerator(defs);
        _worldBoundsModel = worldBoundsModel;
    }

    public NameGenerator Names
    {
        get { return _nameGenerator; }
    }

    public List<IObjectModel> Items
    {
        // Builds a new list on each call, so the caller gets a snapshot of the current values.
        get { return _items.Values.ToList(); }
    }

    public DragonObjectModel[] Dragons
    {
        // Keeps dragons whose numeric state is above DRAGON_HATCHED and drops reward dragons, so
        // hatched dragons themselves and earlier states are excluded.
        get { return GetObjects<DragonObjectModel>(x => x.StateId > (int)BaseObjectStates.DRAGON_HATCHED && !x.IsRewardDragon).ToArray(); }
    }

    public IslandObjectModel[] Islands
    {
        get
        {
            List<IslandObjectModel> result = new List<IslandObjectModel>();
            // Walks island definitions in definition order and checks only the first item id of
            // each type in the type index, keeping that island when it is built. An island type
            // with several items adds at most one island.
            foreach (IslandDefinition islandDef in _defs.Islands)
            {
                if (HasItemOfType(islandDef.TypeId))
                {
                    IObjectModel model = GetObjectModel(GetItemsIdByType(islandDef.TypeId)[0]);
                    IslandObjectModel island = model as IslandObjectModel;
                    if (island.StateId == (int) BaseObjectStates.ISLAND_BUILDED)
                    {
                        result.Add(island);
                    }
                }
            }
            return result.ToArray();
        }
    }

    public DragonObjectModel[] BattleDragons
    {
        get
        {
            List<DragonObjectModel> result = new List<DragonObjectModel>();
            foreach (DragonObjectModel value in _items.Values.OfType<DragonObjectModel>())
            {
                // Same state threshold as Dragons, but filters on the definition's CanFight flag
                // instead of the reward flag.
                if (value.StateId > (int) BaseObjectStates.DRAGON_HATCHED
                    && value.Definition.CanFight)
                {
                    result.Add(value);
                }
            }
            return result.ToArray();
        }
    }

    public IObjectModel GetObjectModel(int id)
    {
        // Returns null for an unknown id instead of throwing.
        if (_items.ContainsKey(id))
        {
            return _items[id];
        }
        return null;
    }

    /// <summary>
    /// Replays a created event for every item except hidden islands so a newly attached view factory can build views;
    /// throws if no handler is subscribed.
    /// </summary>
    public void ResendEventsForViewFactory()
    {
        foreach (var item in _items.Values)
        {
            if (item is IslandObjectModel && !((IslandObjectModel)item).IsVisible)
                continue;
            OnObjectCreated(new GameModelEvent(item.ItemId));
        }
    }

    public bool HasItemOfType(string typeId)
    {
        // Both an unknown type and a type whose entries were all removed give false.
        if (!_typeHash.ContainsKey(typeId))
        {
            return false;
        }

        foreach (var itemState in _typeHash[typeId].Values)
        {
            if (itemState)
                return true;
        }
        return false;
    }

    public List<int> GetItemsIdByType(string typeId)
    {
        List<int> result = new List<int>();
        if (!_typeHash.ContainsKey(typeId))
        {
            return result;
        }

        foreach (int itemId in _typeHash[typeId].Keys)
        {
            result.Add(itemId);
        }
        return result;
    }

    public string GetItemTypeById(int itemId)
    {
        // Scans every type bucket in turn and throws rather than returning null when the id is in
        // none of them, so callers must be sure the id is indexed.
        foreach(var hash in _typeHash)
        {
            foreach (var record in hash.Value)
            {
                if (record.Key == itemId)
                    return hash.Key;
            }
        }
        throw new Exception("Item with specified id not found!");
    }


    public List<DragonObjectModel> AllOwnedDragonsOfElements(int elements)
    {
        List<DragonObjectModel> res = new List<DragonObjectModel>();
        return _items.Values.OfType<DragonObjectModel>()
                            .Aggregate(res, delegate(List<DragonObjectModel> acc, DragonObjectModel d)
                                    {

                                        // A zero or negative mask means no element filter, and
                                        // every dragon is returned. Otherwise a dragon is kept
                                        // when any bit overlaps: mask 5 with ElementTypes 4 gives
                                        // 4 & 5 = 4, so it is kept, while ElementTypes 2 gives 0,
                                        // so it is dropped.
                                        if (elements <= 0) {
                                            acc.Add(d);
                                            return acc;
                                        }

                                        if ((d.Definition.ElementTypes & elements) != 0) {
                                            acc.Add(d);
                                            return acc;
                                        }
                                        return acc;
                                    });
    }

    public bool DoWeOwnDragonsOfElements(int elements)
    {
        // There is no zero-mask shortcut here: a mask of 0 makes every AND zero, so the result is
        // false even when dragons exist.
        return _items.Values.OfType<DragonObjectModel>().Any(dragon => (dragon.Definition.ElementTypes & elements) != 0);
    }

    public IEnumerable<T> GetObjects<T>(Predicate<T> filter = null)
        where T : IObjectModel
    {
        // A null filter keeps every model of type T. The filter runs lazily, only when the result
        // is enumerated.
        return _items.Values.OfType<T>().Where(obj => filter == null || filter(obj));
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        // Expects paths of the form map.<collection>...; any other root throws, while unknown
        // collections under map are ignored.
        if (splitPropertyName[0] != "map")
        {
            throw new Exception("GameObjectsModel received unfamiliar event (" + splitPropertyName[0] + ")!");
        }
        switch (splitPropertyName[1])
        {
            case "dragons":
                HandleDragons(splitPropertyName, propertyValue);
                break;
            case "crops":
                HandleCrops(splitPropertyName, propertyValue);
                break;
            case "islands":
                HandleIslands(splitPropertyName, propertyValue);
                break;
            case "item_type_index":
                HandleItemTypeIndex(splitPropertyName, propertyValue);
                break;
        }
    }

    private void HandleItemTypeIndex(string[] splitPropertyName, AJSValue propertyValue)
    {
        // Two segments address the whole index: a null value resets it and any other value is
        // ignored. Three-segment paths are ignored as well, and four segments read as
        // map.item_type_index.<typeId>.<itemId>.
        if(splitPropertyName.Length == 2)
        {
            if(propertyValue.IsNull)
            {
                _typeHash = new Dictionary<string, Dictionary<int, bool>>();
            } 
            return;
         }

        if(splitPropertyName.Length < 4)
        {
            return;
        }

        string typeId = splitPropertyName[2];
        int itemId = Convert.ToInt32(splitPropertyName[3]);
        // Any non-null value marks the item as present; null removes it.
        if (!propertyValue.IsNull)
        {
            if (!_typeHash.ContainsKey(typeId))
            {
                _typeHash[typeId] = new Dictionary<int, bool>();
            }
            _typeHash[typeId][itemId] = true;

            // Fires for both adds and removes, including removes of ids that were never indexed.
            if (OnItemsChange != null)
                OnItemsChange(typeId);
        }
        else
        {     
            if(_typeHash.ContainsKey(typeId) && _typeHash[typeId].ContainsKey(itemId))
            {
                _typeHash[typeId].Remove(itemId);
            }
            if (OnItemsChange != null)
                OnItemsChange(typeId);
        }
    }


    private void HandleIslands(string[] splitPropertyName, AJSValue propertyValue)
    {
        // Handles only map.islands.<itemId> paths, where the payload is either a full island
        // object or null for removal.
        if (splitPropertyName.Length == 3)
        {
            if (!propertyValue.IsNull)
            {
                if (!propertyValue.HasProperty("type_id"))
                {
                    DebugLogs.D.LogError("SharedLogic", "Island has no type id. Might be corrupted object");
                    return;
                }
                // Rejects payloads that lack item_id as well as ids already in _items, which keeps
                // the Add below from throwing on a duplicate key.
                if (!IsItemIdVaild(propertyValue))
                {
                    DebugLogs.D.LogError("SharedLogic", "Duplicated island id");
                    return;
                }

                string typeId = propertyValue["type_id"].AsString;

                IslandDefinition def = _defs.GetDefinition<IslandDefinition>(typeId);

                IslandObjectModel model = _factory.Create(def, propertyValue) as IslandObjectModel;

                if (model == null)
                {
                    DebugLogs.D.LogError("SharedLogic", "HandleIslands. model == null. definition: " + def + " typeid: " + typeId);
                    return;
                }

                // Stored before any event fires, so handlers can look the island up by id.
                _items.Add(model.ItemId, model);
                
                // Hidden islands raise only OnIslandCreated; they are not wired to the world
                // bounds model and are not announced as map objects.
                if (!model.IsVisible)
                {
                    if(OnIslandCreated != null)
                    {
                        OnIslandCreated(new GameModelEvent(model.ItemId));
                    }
                    return;
                }
                
                // Visible islands report later state changes to the world bounds model. An island
                // that arrives already built is added to the bounds at once instead of waiting for
                // a state change.
                model.OnStateIdChanged += _worldBoundsModel.OnIslandSummoned;
                if (model.StateId == (int)BaseObjectStates.ISLAND_BUILDED)
                {
                    _worldBoundsModel.NewIslandAddedToMap(new[] { model.TypeId });
                }

                if (OnObjectCreated != null)
                {
                    OnObjectCreated(new GameModelEvent(model.ItemId));
                }
            }
            else
            {
                // The removal key comes from the path, not the payload. An unknown id gives null,
                // which RemoveModel ignores.
                int modelKey = Convert.ToInt32(splitPropertyName[2]);
                IObjectModel model = GetObjectModel(modelKey);

                RemoveModel(model);
            }

        }
    }


    private void HandleCrops(string[] splitPropertyName, AJSValue propertyValue)
    {
        // Same flow as islands for map.crops.<itemId>: a full object creates a crop and null
        // removes it. A missing type_id or item_id, or an id already stored, is logged and
        // skipped.
        if (splitPropertyName.Length == 3)
        {
            if (!propertyValue.IsNull)
            {
                if (!propertyValue.HasProperty("type_id"))
                {
                    DebugLogs.D.LogError("Common", "Crop has no type_id. Might be corrupted object");
                    return;
                }

                if (!propertyValue.HasProperty("item_id"))
                {
                    DebugLogs.D.LogError("Common","Crop has no item_id. Might be corrupted object");
                    return;
                }

                if (_items.ContainsKey(propertyValue["item_id"].AsInt))
                {
                    DebugLogs.D.LogError("Common", "Wrong crop item_id \"" + propertyValue["item_id"].AsInt + "\": such id already exists in map.items");
                    return;
                }

                string typeId = propertyValue["type_id"].AsString;

                CropDefinition def = _defs.GetDefinition<CropDefinition>(typeId);

                CropObjectModel model = _factory.Create(def, propertyValue) as CropObjectModel;

                if (model == null)
                {
                    DebugLogs.D.LogError("Common", "HandleCrops. model == null. definition: " + def + " typeid: " + typeId);
                    return;
                }

                _items.Add(model.ItemId, model);

                if(OnObjectCreated != null)
                {
                    OnObjectCreated(new GameModelEvent(model.ItemId));
                }
            }
            else
            {
                int modelKey = Convert.ToInt32(splitPropertyName[2]);
                IObjectModel model = GetObjectModel(modelKey);

                RemoveModel(model);
            }
        }
    }

    private void HandleDragons(string[] splitPropertyName, AJSValue propertyValue)
    {
        // Same shape as crops, except that the dragon's name is reserved in the name generator
        // after storing and released before removal.
        if (splitPropertyName.Length == 3)
        {
            if (!propertyValue.IsNull)
            {
                if (!propertyValue.HasProperty("type_id"))
                {
                    DebugLogs.D.LogError("Common", "Dragon has no type_id. Might be corrupted object");
                    return;
                }

                if (!propertyValue.HasProperty("item_id"))
                {
                    DebugLogs.D.LogError("Common","Dragon has no item_id. Might be corrupted object");
                    return;
                }

                if (_items.ContainsKey(propertyValue["item_id"].AsInt))
                {
                    DebugLogs.D.LogError("Common", "Wrong dragon item_id \"" + propertyValue["item_id"].AsInt + "\": such id already exists in map.items");
                    return;
                }

                string typeId = propertyValue["type_id"].AsString;

                DragonDefinition def = _defs.GetDefinition<DragonDefinition>(typeId);

                DragonObjectModel model = _factory.Create(def, propertyValue) as DragonObjectModel;

                if (model == null)
                {
                    DebugLogs.D.LogError("Common", "HandleDragons. model == null. definition: " + def + " typeid: " + typeId);
                    return;
                }

                _items.Add(model.ItemId, model);
                // Marks the name as used in the generator for as long as this dragon is stored.
                _nameGenerator.UseName(model.Name);

                if(OnObjectCreated != null)
                {
                    OnObjectCreated(new GameModelEvent(model.ItemId));
                }
            }
            else
            {
                int modelKey = Convert.ToInt32(splitPropertyName[2]);
                DragonObjectModel model = GetObjectModel(modelKey) as DragonObjectModel;

                // When the id is missing or the model under it is not a dragon, nothing is removed
                // and no name is released.
                if(model == null)
                {
                    return;
                }
                _nameGenerator.ReleaseName(model.Name);

                RemoveModel(model);
            }
        }
    }

    private bool IsItemIdVaild(AJSValue item)
    {
        // A missing item_id counts as invalid, and so does an id that is already stored.
        if (!item.HasProperty("item_id")) return false;

        int id = item["item_id"].AsInt;
        
        if (_items.ContainsKey(id))
        {
            return false;
        }

        return true;
    }

    private void RemoveModel(IObjectModel model)
    {
        if (model == null)
            return;

        int id = model.ItemId;

        // OnObjectRemoved fires while the model is still stored and not yet destroyed, so
        // listeners can still read it. Destroy then runs before the entry is dropped.
        if(OnObjectRemoved != null)
        {
            OnObjectRemoved(new GameModelEvent(id));
        }

        model.Destroy();
        _items.Remove(id);
    }

    public void SetServices(IServiceContainer container)
    {
    }
}
