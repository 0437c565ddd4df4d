// Tutorial helper: what the boot hands the tutorial - the map it runs on,
// what runs when the tutorial is completed and what skips it - and the tutorial's own GUI
// elements and arrows on the GUI's tutorial layer.
using System;
using UnityEngine;

public class TutorialHelper : ServiceBase, IViewService
{
    private const string ArrowPrefabName = "TutorialArrow";

    private readonly Action mOnComplete;

    public TutorialHelper(GameObjectsModel gameObjects, MapView mapView, ViewInput viewInput, GameCamera gameCamera,
        ToolManager toolManager, Action onComplete, Action onSkip)
    {
        mOnComplete = onComplete;
    }

    public void Complete()
    {
        mOnComplete();
    }

    /// <summary>The element takes input while the tutorial restricts it to its own objects.</summary>
    public void AddTutorialElement(GameObject element)
    {
        GuiManager.I.TutorGUI.EnableTutorialObject(element);
    }

    /// <summary>Shows or hides the tutorial's arrows (the TutorialArrow objects on the tutorial layer).</summary>
    public void SwitchArrowVisibility(bool visible)
    {
        foreach (Transform child in GuiManager.I.TutorGUI.mContainer.GetComponentsInChildren<Transform>(true))
        {
            if (child.name.StartsWith(ArrowPrefabName, StringComparison.Ordinal))
                child.gameObject.SetActive(visible);
        }
    }
}
