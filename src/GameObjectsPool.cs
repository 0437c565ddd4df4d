// Models pool: one view of the map's buildings (MapModel) and the game objects (GameObjectsModel: dragons, crops, islands).
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds no state of its own: every call goes to MapModel, to GameObjectsModel or to both.
/// </summary>
public class GameObjectsPool : IGameObjectsPool
{
    private readonly MapModel _map;
    private readonly GameObjectsModel _objects;

    public GameObjectsPool(MapModel map, GameObjectsModel objects)
    {
        _map = map;
        _objects = objects;
    }

    public event Action<GameModelEvent> OnObjectCreated
    {
        // A handler added here gets events from both models, with nothing to tell which model sent
        // each one.
        add { _map.OnObjectCreated += value; _objects.OnObjectCreated += value; }
        remove { _map.OnObjectCreated -= value; _objects.OnObjectCreated -= value; }
    }

    public event Action<GameModelEvent> OnObjectRemoved
    {
        add { _map.OnObjectRemoved += value; _objects.OnObjectRemoved += value; }
        remove { _map.OnObjectRemoved -= value; _objects.OnObjectRemoved -= value; }
    }

    public event Action<string> OnItemsChange
    {
        add { _objects.OnItemsChange += value; }
        remove { _objects.OnItemsChange -= value; }
    }

    public List<IObjectModel> Items
    {
        // Builds a new list on each call, with map buildings first and then game objects.
        get { return _map.GetObjects<MapObjectModel>().Cast<IObjectModel>().Concat(_objects.Items).ToList(); }
    }

    public DragonObjectModel[] Dragons { get { return _objects.Dragons; } }
    public IslandObjectModel[] Islands { get { return _objects.Islands; } }
    public DragonObjectModel[] BattleDragons { get { return _objects.BattleDragons; } }

    public bool HasItemOfType(string typeId)
    {
        return _map.NumObjectsOfType(typeId) > 0 || _objects.HasItemOfType(typeId);
    }

    public IObjectModel GetObjectModel(int id)
    {
        // An id found in the map model is answered there; any other id is looked up in
        // GameObjectsModel.
        return _map.HasItem(id) ? _map.GetObjectModel(id) : _objects.GetObjectModel(id);
    }

    public List<int> GetItemsIdByType(string typeId)
    {
        // Map ids come first, then game object ids.
        return _map.GetObjects<MapObjectModel>().Where(m => m.TypeId == typeId).Select(m => m.ItemId)
            .Concat(_objects.GetItemsIdByType(typeId)).ToList();
    }

    public string GetItemTypeById(int itemId)
    {
        return _map.HasItem(itemId) ? _map.GetObjectModel(itemId).TypeId : _objects.GetItemTypeById(itemId);
    }

    /// <summary>
    /// Dragon queries go to GameObjectsModel alone.
    /// </summary>
    public List<DragonObjectModel> AllOwnedDragonsOfElements(int elements)
    {
        return _objects.AllOwnedDragonsOfElements(elements);
    }

    public bool DoWeOwnDragonsOfElements(int elements)
    {
        return _objects.DoWeOwnDragonsOfElements(elements);
    }

    /// <summary>Map buildings (on the archipelago, when one is named) and game objects of type T.</summary>
    public IEnumerable<T> GetObjects<T>(Predicate<T> filter = null, string archipelago = null) where T : IObjectModel
    {
        // The archipelago narrows only the map buildings, and game objects of type T are always
        // included. The filter applies to both parts, and the result is a fresh list, so later
        // model changes do not alter it.
        IEnumerable<T> found = _map.GetObjects<MapObjectModel>(archipelago).OfType<T>().Concat(_objects.GetObjects<T>());
        return filter == null ? found.ToList() : found.Where(x => filter(x)).ToList();
    }

    /// <summary>
    /// The smeltery, forge and map item type lookups are answered by MapModel alone.
    /// </summary>
    public int NumObjectsOfMapType(string objectMapType) { return _map.NumObjectsOfMapType(objectMapType); }
    public SmelteryMapObjectModel GetSmeltery() { return _map.GetSmeltery(); }
    public ForgeMapObjectModel GetForge() { return _map.GetForge(); }
    public int? GetSmelteryId() { return _map.GetSmelteryId(); }
    public List<int> GetMapObjectsOfMapItemType(string breed) { return _map.GetMapObjectsOfMapItemType(breed); }
    public bool IsMapItemType(string type) { return _map.IsMapItemType(type); }

    /// <summary>The pool keeps nothing of its own: the two models follow the storage.</summary>
    public void Clear()
    {
    }
}
