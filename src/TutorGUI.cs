using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial layer of the GUI: a container for tutorial widgets and, while its objects are
/// active, the restriction that only the objects it enabled (and their children) take input.
/// </summary>
public class TutorGUI
{
    public GameObject mContainer;

    private readonly HashSet<GameObject> mEnabled = new HashSet<GameObject>();
    private bool mObjectsActive;

    public TutorGUI(GameObject container)
    {
        mContainer = container;
    }

    /// <summary>Whether a tutorial bubble (a hint pointing at an object) is shown.</summary>
    public bool IsBubbleEnabled { get; set; }

    public bool HasRestrictions
    {
        get { return mObjectsActive; }
    }

    public void EnableTutorialObject(GameObject go)
    {
        mEnabled.Add(go);
    }

    public void DisableTutorialObject(GameObject go)
    {
        mEnabled.Remove(go);
    }

    public void DisableAllTutorialObjects()
    {
        mEnabled.Clear();
    }

    /// <summary>Shows or hides the tutorial layer; while shown, input is restricted to the enabled objects.</summary>
    public void TutorialObjectsActive(bool active)
    {
        mObjectsActive = active;
        if (mContainer != null)
        {
            mContainer.SetActive(active);
        }
    }

    public bool IsTutorialEnabled(GameObject go)
    {
        if (!mObjectsActive)
        {
            return true;
        }
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            if (mEnabled.Contains(t.gameObject))
            {
                return true;
            }
        }
        return false;
    }
}
