/*
 * Declares the available play area as a center and a radius. ReinitWorldBounds and the island
 * callbacks are its inputs, and WorldBoundsChanged carries a new center and radius.
 */
using System.Collections.Generic;
using Guilds.Models;
using UnityEngine;

public interface IWorldBoundsModel : IModelService{
    void ReinitWorldBounds();
    event System.Action<Vector2, float> WorldBoundsChanged;
    Vector2 CenterOfAvailableArea { get; }
    float RadiusOfAvailableArea { get; }
    void OnIslandSummoned(ObjectModelEvent model);
    void NewIslandAddedToMap(IEnumerable<string> model);
}
