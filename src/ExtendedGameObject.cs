// ExtendedGameObject: GameObject helpers; SetEnabled makes the uGUI controls of an object and its children (but those excepted) interactable or not.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class ExtendedGameObject
{
    public static void SetEnabled(this GameObject target, bool enabled, List<GameObject> except = null)
    {
        foreach (var selectable in target.GetComponentsInChildren<Selectable>(true))
            if (except == null || !except.Contains(selectable.gameObject))
                selectable.interactable = enabled;
    }
}
