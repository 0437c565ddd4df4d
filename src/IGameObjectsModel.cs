/*
 * Gives access to game object models: the full item list, typed arrays of dragons, islands and
 * battle dragons, lookups by id or type id, and a generic enumeration with an optional filter.
 * Events report object and island creation, object removal and item changes.
 */
using System;
using System.Collections.Generic;

public interface IGameObjectsModel
{
    event Action<GameModelEvent> OnObjectCreated;
    event Action<GameModelEvent> OnObjectRemoved;
    event Action<GameModelEvent> OnIslandCreated;
    event Action<string> OnItemsChange;

    bool HasItemOfType(string typeId);
    NameGenerator Names { get; }
    List<IObjectModel> Items { get; }
    DragonObjectModel[] Dragons { get; }
    IslandObjectModel[] Islands { get; }
    DragonObjectModel[] BattleDragons { get; }
    IObjectModel GetObjectModel(int id);
    void ResendEventsForViewFactory();
    List<int> GetItemsIdByType(string typeId);
    string GetItemTypeById(int itemId);
    List<DragonObjectModel> AllOwnedDragonsOfElements(int elements);
    bool DoWeOwnDragonsOfElements(int elements);
    IEnumerable<T> GetObjects<T>(Predicate<T> filter = null) where T : IObjectModel;
}
