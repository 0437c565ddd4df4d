/*
 * Filter that rates one dragon's availability or narrows an array to the suitable dragons.
 */
using UnityEngine;

public interface IDragonSelectionFilter
{
    DragonAvailability CheckDragon(DragonObjectModel dragon);

    DragonObjectModel[] GetSuitableDragons(DragonObjectModel[] nonFilteredDragons);
}
