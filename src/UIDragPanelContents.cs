using UnityEngine;

/// <summary>
/// Attaching this script to a child of the container that has a UIDraggablePanel in order to forward the calls appropriately.
/// An example of such a setup can be seen in Example 3 (Buttons).
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Drag Panel Contents")]
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start ()
	{
		// A panel assigned in the inspector takes priority; otherwise the nearest one in the
		// parents is used.
		if (draggablePanel == null)
		{
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
	}

	void OnPress (bool pressed)
	{
		// Events are forwarded only while this component is enabled and its object active; with no
		// panel found, they are dropped.
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
		{
			draggablePanel.Press(pressed);
		}
	}

	void OnDrag (Vector2 delta)
	{
		// Forward to panel.
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
		{
			// The drag delta is not passed on to the panel.
			draggablePanel.Drag();
		}
	}
	
	void OnScroll (float delta)
	{
		// Forward to panel.
		if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
		{
			draggablePanel.Scroll(delta);
		}
	}
}
