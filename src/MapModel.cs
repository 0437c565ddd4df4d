/*
 * Holds the map's objects and an index of item ids by type, both built from context events under
 * the "map" root. Paths under map.items create models through the injected factory and store them.
 * Only objects in the current archipelago, or dragon quest obstacles, are announced with
 * OnObjectCreated, which MapMediator turns into views. Paths under map.item_type_index keep
 * mTypeHash strictly in step and throw on inconsistent adds or removes. Forge and smeltery lookups
 * get their ids from SharedLogicQuery rather than from the local dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MapModel : AContextEventHandler, IMapModel
{
    private readonly Dictionary<int, MapObjectModel> mItems = new Dictionary<int, MapObjectModel>();
    private readonly ArchipelagosIndexModel mArchipelagosIndex;
    private readonly Definitions mDefs;

    [Inject]
    private IObjectModelFactory _mapFactory;

    [Inject]
    private INavigationService _navigationService;

    public MapModel(IServiceContainer container, Definitions _defs, ArchipelagosIndexModel _archipelagosIndex) : base(container)
    {
        // Fills the [Inject] fields from the container first, since the item handler needs both
        // the factory and the navigation service.
        InjectAttribute.InjectInto(this, container);
        if(_defs == null)
        {
            throw new ArgumentNullException("_defs");
        }
        mDefs = _defs;
        mArchipelagosIndex = _archipelagosIndex;
    }

    public event Action<GameModelEvent> OnObjectCreated;
    public event Action<GameModelEvent> OnObjectRemoved;
    /// <summary>
    /// Maps each type id to its item ids. The lists hold no duplicates and empty lists are removed,
    /// so ContainsKey implies at least one item.
    /// </summary>
    private Dictionary<string, List<int>> mTypeHash = new Dictionary<string, List<int>>();
    
    public int[] Items
    {
        get
        {
            // Copies the keys into a fresh array, so callers get a snapshot.
            int[] members = new int[mItems.Count];
            mItems.Keys.CopyTo(members, 0);
            return members;
        }
    }

    public void ResendEventsForViewFactory()
    {
        // Replays creation for every stored model, including those that raised no event because
        // they were outside the current archipelago.
        foreach (var item in mItems.Values)
        {
            OnObjectCreated(new GameModelEvent(item.ItemId));
        }
    }

    public MapObjectModel GetObjectModel(int id)
    {
        if (mItems.ContainsKey(id))
        {
            return mItems[id];
        }
        // Logs an error before returning null, so code that only probes for an id should call
        // HasItem.
        DebugLogs.D.LogError("Common", "key " + id + " not found in MapModel.mItems");
        return null;
    }


    public int? GetForgeId()
    {
        // The id comes from the shared logic query, matching a forge in any of the four listed
        // habitat states; it is null when none matches.
        return SharedLogicQuery.Map.GetItemByTypeAndState("forge", (int)BaseObjectStates.HABITAT_BUILDED,
                                                                   (int)BaseObjectStates.HABITAT_LEVEL_UP,
                                                                   (int)BaseObjectStates.HABITAT_CASH,
                                                                   (int)BaseObjectStates.HABITAT_FULFILLED
                                           );
    }

    public int? GetSmelteryId()
    {
        return SharedLogicQuery.Map.GetItemByTypeAndState("smeltery", (int)BaseObjectStates.HABITAT_BUILDED,
                                                                   (int)BaseObjectStates.HABITAT_LEVEL_UP,
                                                                   (int)BaseObjectStates.HABITAT_CASH,
                                                                   (int)BaseObjectStates.HABITAT_FULFILLED
                                           );
    }

    public ForgeMapObjectModel GetForge()
    {
        int? id = GetForgeId();
        if (id != null)
        {
            // The direct cast throws if the model under that id is not a ForgeMapObjectModel,
            // while a missing model gives null.
            return (ForgeMapObjectModel)GetObjectModel((int)id);
        }
        return null;
    }

    public SmelteryMapObjectModel GetSmeltery()
    {
        int? id = GetSmelteryId();
        if (id != null)
        {
            return (SmelteryMapObjectModel)GetObjectModel((int)id);
        }
        return null;
    }

    public bool HasItem(int id)
    {
        return mItems.ContainsKey(id);
    }

    public int NumObjectsOfType(string typeId)
    {
        return mTypeHash.ContainsKey(typeId) ? mTypeHash[typeId].Count : 0;
    }

    public int NumObjectsOfMapType(string typeId)
    {
        MapObjectDefinition def = mDefs.GetDefinition<MapObjectDefinition>(typeId);
        // Definitions that are not map objects throw, and a map definition with no map item type
        // returns -1 instead of a count. Otherwise the counts of every type listed for that map
        // type are added up: two types holding 2 and 3 stored items give 5.
        if (def == null)
            throw new Exception("Can count map type for MapObjects only");
        string mapType = def.MapItemType;
        if (string.IsNullOrEmpty(mapType))
            return -1;

        int count = 0;
        foreach (string item in mDefs.MapItemTypes[mapType])
            count += NumObjectsOfType(item);

        return count;
    }


    public List<int> GetMapObjectsOfMapItemType(string mapTypeId)
    {
        List<int> result = new List<int>();
        // Types with no stored items are skipped, and the ids come out grouped by type in the
        // order the map type lists them.
        foreach (string typeId in mDefs.MapItemTypes[mapTypeId])
        {
            if (mTypeHash.ContainsKey(typeId))
            {
                result.AddRange(mTypeHash[typeId]);
            }
        }

        return result;
    }

    public bool IsMapItemType(string arg)
    {
        return mDefs.MapItemTypes.ContainsKey(arg);
    }

    public IEnumerable<T> GetObjects<T>(string archipelago = null) where T : MapObjectModel
    {
        IEnumerable<T> objects = mItems.Values.OfType<T>();
        // A null or empty archipelago means no filter. Otherwise each object is checked against
        // the archipelagos index as the result is enumerated.
        if (!string.IsNullOrEmpty(archipelago))
        {
            return objects.Where(x => mArchipelagosIndex.HasItem(archipelago, x.ItemId));
        }
        return objects;
    }

    public int CellSize
    {
        get { return 40; }
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        if (splitPropertyName[0] != "map")
        {
            throw new Exception("MapModel received unfamiliar event (" + splitPropertyName[0] + ")!");
        }
        switch (splitPropertyName[1])
        {

            case "item_type_index":
                // Two segments with a null value clear the whole index; three segments, and any
                // other value at two segments, are ignored.
                if (splitPropertyName.Length == 2)
                {
                    if (propertyValue.IsNull)
                    {
                        mTypeHash = new Dictionary<string, List<int>>();
                    }
                }
                else if (splitPropertyName.Length == 4)
                {
                    string typeId = splitPropertyName[2];
                    int itemId = int.Parse(splitPropertyName[3]);

                    // Null or false removes the id, which must already be indexed under that type
                    // or this throws. The type entry is dropped once its list is empty.
                    if (propertyValue.IsNull || (propertyValue.IsBool && !propertyValue.AsBool))
                    {
                        if (!mTypeHash.ContainsKey(typeId))
                        {
                            throw new Exception("Unable to remove item with id \"" + itemId + "\" and type_id \"" + typeId + "\" from item_type_index: item not found");
                        }
                        if (mTypeHash[typeId].Contains(itemId))
                        {
                            mTypeHash[typeId].Remove(itemId);
                        }
                        else
                        {
                            throw new Exception("Unable to remove item with id \"" + itemId + "\" and type_id \"" + typeId + "\" from item_type_index: item not found");
                        }

                        if (mTypeHash[typeId].Count == 0)
                        {
                            mTypeHash.Remove(typeId);
                        }

                    }
                    else if (propertyValue.IsBool && propertyValue.AsBool)
                    {
                        if (!mTypeHash.ContainsKey(typeId))
                        {
                            mTypeHash[typeId] = new List<int>();
                        }
                        if (!mTypeHash[typeId].Contains(itemId))
                        {
                            mTypeHash[typeId].Add(itemId);
                        }
                        else
                        {
                            throw new Exception("Item with id \"" + itemId + "\" and type_id \"" + typeId + "\" already exists in item_type_index");
                        }
                    }

                }
                break;

            case "items":
                // Only map.items.<itemId> paths are handled; deeper property paths are ignored
                // here.
                if (splitPropertyName.Length != 3)
                {
                    break;
                }

                if (propertyValue.IsNull)
                {
                    // A null payload removes the object whose id is in the path.
                    int itemId = Convert.ToInt32(splitPropertyName[2]);
                    RemoveItem(itemId);
                    break;
                }
                int id = propertyValue["item_id"].AsInt;
                if (!propertyValue.HasProperty("type_id"))
                {
                    DebugLogs.D.LogError("Common", "Map item with id \"" + splitPropertyName[2] + "\" has no type id. Might be corrupted object.");
                    return;
                }

                string typeId0 = propertyValue["type_id"].AsString;

                MapObjectModel model = (MapObjectModel)_mapFactory.Create(mDefs.GetDefinition<MapObjectDefinition>(typeId0), propertyValue);
                mItems.Add(model.ItemId, model);
                // Whether the object is announced depends on the payload's item_id being in the
                // current archipelago. Other objects are stored but raise no event, so no view is
                // built for them at this point.
                bool isActiveObject = mArchipelagosIndex.HasItem(_navigationService.CurrentArchipelago, id);
                if (isActiveObject || model is DragonQuestObstacleMapObjectModel )
                {
                    if(OnObjectCreated != null)
                    {
                        OnObjectCreated(new GameModelEvent(model.ItemId));
                    }
                }
                break;
        }
    }

    private void RemoveItem(int id)
    {
        MapObjectModel item = null;
        if (mItems.ContainsKey(id))
        {
            item = mItems[id];
        }

        if(item == null)
        {
            return;
        }

        // Listeners hear of the removal while the model is still stored and not yet destroyed;
        // unknown ids are ignored.
        if(OnObjectRemoved != null)
        {
            OnObjectRemoved(new GameModelEvent(item.ItemId));
        }

        item.Destroy();

        mItems.Remove(id);
    }

    public void SetServices(IServiceContainer container)
    {

    }
}
