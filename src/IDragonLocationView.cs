/*
 * Map object view that accepts a dragon view and can restore its dragons.
 */
using UnityEngine;

public interface IDragonLocationView : IMapObjectView
{
    void SetDragon(DragonObjectView dragon);
    void RestoreDragons();
}
