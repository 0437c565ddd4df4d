/*
 * Each frame, collects the components under the mouse pointer and hands them to OnObjectsOver. If
 * NGUI reports a hovered object, its components are used. Otherwise the Clickables hit by a scene
 * raycast are used, filtered by any active tutorial. The tracker is created on first use of
 * Instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjectsTracker : MonoBehaviour
{
    private static ObjectsTracker mInstance;

    public static ObjectsTracker Instance
    {
        get
        {
            // Unity's null check also treats a destroyed tracker as missing, so a fresh one is
            // created in that case.
            if (mInstance == null)
            {
                GameObject go = new GameObject("ObjectsTracker", new System.Type[] { typeof(ObjectsTracker) });
                mInstance = go.GetComponent<ObjectsTracker>();
            }

            return mInstance;
        }
    }

    private IList<Component> mComponents;
    public System.Action<IList<Component>> OnObjectsOver;

    private void Update()
    {
        // When the pointer is off screen, the frame returns before OnObjectsOver, so listeners are
        // not called that frame.
        mComponents = new List<Component>();

        float left = Input.mousePosition.x;
        float top = Input.mousePosition.y;
        if (left < 0.0f || left > Screen.width || top < 0.0f || top > Screen.height)
        {
            return;
        }

        // Hovering NGUI's fallThrough object counts as hovering no UI, and the scene is raycast
        // instead.
        if (UICamera.hoveredObject != null && UICamera.hoveredObject != UICamera.fallThrough)
        {
            mComponents = UICamera.hoveredObject.GetComponents<Component>();
        }
        else if (Camera.main != null && !DragonScreenIsActive())
        {
            List<Clickable> clickables = ToolHelper.GetByRaycast<Clickable>(Input.mousePosition, null);
            for (int i = 0; i < clickables.Count; i++)
            {
                AddComponent(clickables[i]);
            }
        }

        // This drops null entries, including components Unity has destroyed.
        mComponents = mComponents.Where(component => component != null).ToList();

        if (OnObjectsOver != null)
        {
            OnObjectsOver(mComponents);
        }
    }

    private bool DragonScreenIsActive()
    {
        return GuiManager.I != null && GuiManager.I.Screen != null && GuiManager.I.Screen.Current is ScreenDragonMediator;
    }

    private void AddComponent(Component _component)
    {
        bool enabled = true;
        // Outside a tutorial, or while its bubble is off, every hit is kept. Under restrictions
        // the tutorial decides for each GameObject; without restrictions, only Clickables marked
        // Selected pass.
        if (TutorialModel.InTutorial && GuiManager.I.TutorGUI.IsBubbleEnabled)
        {
            if(GuiManager.I.TutorGUI.HasRestrictions)
            {
                enabled = GuiManager.I.TutorGUI.IsTutorialEnabled(_component.gameObject);
            }
            else if(_component is Clickable)
            {
                enabled = (_component as Clickable).Selected;
            }
        }

        if (enabled)
        {
            mComponents.Add(_component);
        }
    }
}
