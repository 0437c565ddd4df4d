/*
 * Exposes map items as an int array, with lookups by id and type, per-type counts, forge and
 * smeltery accessors, and a generic enumeration optionally limited by archipelago. Events report
 * object creation and removal.
 */
using System;
using System.Collections.Generic;

public interface IMapModel
{
    event Action<GameModelEvent> OnObjectCreated;
    event Action<GameModelEvent> OnObjectRemoved;

    int[] Items { get; }
    int CellSize { get; }
    void ResendEventsForViewFactory();
    MapObjectModel GetObjectModel(int id);
    int? GetForgeId();
    int? GetSmelteryId();
    bool IsMapItemType(string arg);
    ForgeMapObjectModel GetForge();
    SmelteryMapObjectModel GetSmeltery();
    bool HasItem(int id);
    int NumObjectsOfType(string typeId);
    int NumObjectsOfMapType(string typeId);
    List<int> GetMapObjectsOfMapItemType(string mapTypeId);
    IEnumerable<T> GetObjects<T>(string archipelago = null) where T : MapObjectModel;
}
