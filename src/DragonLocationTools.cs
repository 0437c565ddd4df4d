using UnityEngine;

/// <summary>Seats dragons in a habitat's rect.</summary>
public static class DragonLocationTools
{
    /// <summary>Moves the dragon's game instance under the habitat's dragons and into its rect.</summary>
    public static void SetDragon(Habitat habitat, DragonObjectView dragon)
    {
        if (habitat == null || dragon == null || dragon.GameInstance == null)
            return;
        Transform t = dragon.GameInstance.transform;
        t.parent = habitat.Dragons;
        Rect rect = habitat.mSize;
        t.localPosition = new Vector3(rect.x + Random.value * rect.width, 0f, rect.y + Random.value * rect.height);
        if (dragon.Creature != null)
            SetDragonRelative(habitat, dragon.Creature);
    }

    /// <summary>Keeps a seated creature inside the habitat's rect and frees it from its old zone.</summary>
    public static void SetDragonRelative(Habitat habitat, Creature creature)
    {
        Rect rect = habitat.mSize;
        Vector3 p = creature.transform.localPosition;
        creature.transform.localPosition = new Vector3(
            Mathf.Clamp(p.x, rect.xMin, rect.xMax), p.y, Mathf.Clamp(p.z, rect.yMin, rect.yMax));
        creature.RemoveZone();
    }
}
