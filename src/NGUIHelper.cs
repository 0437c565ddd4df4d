// Stand-in for the game's NGUI helpers: enabling buttons and pointing the tutorial arrow at a widget.
using UnityEngine;

public static class NGUIHelper
{
    public static void ButtonEnable(UIButton _button, bool _enabled)
    {
        _button.isEnabled = _enabled;
    }

    // The arrow is made a child of the widget, so it goes away with it.
    public static void Highlight(GameObject _target)
    {
        GameObject prefab = ResourceStorage.Instance.Get<Object>("TutorialArrow") as GameObject;
        GameObject arrow = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject("TutorialArrow");
        arrow.transform.parent = _target.transform;
        arrow.transform.localPosition = Vector3.zero;
    }
}
