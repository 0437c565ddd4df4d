/*
 * Clearable pool of game object models, reached through the data center. It lists all models along
 * with arrays of dragons, battle dragons and islands, and it looks models up by id or by type id.
 * Events fire when an object is created or removed and when items change, the last one passing a
 * string. Generic queries return models of a type, with an optional predicate and archipelago that
 * both default to null. Other members count or list map objects by map type and return the
 * smeltery, the forge and a nullable smeltery id.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public interface IGameObjectsPool : IDataCenterModel, IClearable
{
    bool HasItemOfType(string typeId);
    event Action<GameModelEvent> OnObjectCreated;
    event Action<GameModelEvent> OnObjectRemoved;
    event Action<string> OnItemsChange;


    List<IObjectModel> Items { get; }

    DragonObjectModel[] Dragons { get; }
    IslandObjectModel[] Islands { get; }
    DragonObjectModel[] BattleDragons { get;  }

    IObjectModel GetObjectModel(int id);
    List<int> GetItemsIdByType(string typeId);
    string GetItemTypeById(int itemId);

    List<DragonObjectModel> AllOwnedDragonsOfElements(int elements);
	
   
    bool DoWeOwnDragonsOfElements(int elements);

    IEnumerable<T> GetObjects<T>(Predicate<T> filter = null, string archipelago = null) where T : IObjectModel;

    int NumObjectsOfMapType(string objectMapType);

    /// <summary>
    /// Gets the smeltery.
    /// </summary>
    /// <returns>The smeltery.</returns>
    SmelteryMapObjectModel GetSmeltery();

    /// <summary>
    /// Gets the forge.
    /// </summary>
    /// <returns>The forge.</returns>
    ForgeMapObjectModel GetForge();

    int? GetSmelteryId();

    List<int> GetMapObjectsOfMapItemType(string breed);

    bool IsMapItemType(string type);
}
