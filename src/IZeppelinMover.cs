/*
 * Declares a zeppelin mover that takes world bounds as a center and radius and starts on a given
 * route type.
 */
using UnityEngine;

public interface IZeppelinMover : IServiceBase {
    void UpdateWorldBounds(Vector2 centerOfAvailableArea, float radiusOfAvailableArea);
    void OnZeppelinStart(ZeppelinRouteType routeType);
}
