// GUI framework: shows or hides an object. A component keeps running
// (its widgets are switched off); a GameObject is switched off itself.
using UnityEngine;

public static class Disabler
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null && go.activeSelf != state)
            go.SetActive(state);
    }

    public static void SetActive(Component component, bool state)
    {
        if (component == null)
            return;
        foreach (UIWidget widget in component.GetComponentsInChildren<UIWidget>(true))
            widget.enabled = state;
        foreach (Collider collider in component.GetComponentsInChildren<Collider>(true))
            collider.enabled = state;
    }
}
