/*
 * Island definition with map squares, position, center and item definitions. LockedByLevel takes a
 * level, and LockedByIsland checks the market helper, the object pool and the definitions.
 */
using System.Collections.Generic;

using UnityEngine;

public interface IIslandDefinition : IObjectDefinition, IDefinition, IObjectDefinitionDescription
{
    List<string> Squares { get; }

    Vector2 Position { get; }

    Vector2 Center { get; }

    List<IslandItemDefinition> Items {get;}

    bool LockedByLevel(int level);

    bool LockedByIsland(IMarketHelper marketHelper, IGameObjectsPool gameObjectsProxy, Definitions definitions);
}
