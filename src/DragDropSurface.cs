using UnityEngine;

/// <summary>
/// Drag and drop surface is meant to show the simplest example of drag & drop possible.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Surface")]
public class DragDropSurface : MonoBehaviour
{
	public bool rotatePlacedObject = false;

	/// <summary>
	/// When an object gets dropped onto the surface, this function gets called.
	/// </summary>

	void OnDrop (GameObject go)
	{
		// Is it a drag & drop item?
		DragDropItem item = go.GetComponent<DragDropItem>();

		// Objects without a DragDropItem are ignored and left where they are.
		if (item != null)
		{
			// Instantiate the dragged object as a child of the surface
			GameObject clone = NGUITools.AddChild(gameObject, item.prefab);
			
			// It's important to set the transform after it's parented so that the local scale of the object would remain the same
			Transform t = clone.transform;
			// The hit point is in world space, so the copy lands exactly where the pointer met the
			// surface.
			t.position = UICamera.lastHit.point;
			
			// Rotate to face the camera
			if (rotatePlacedObject) t.rotation = Quaternion.LookRotation(UICamera.lastHit.normal) * Quaternion.Euler(90f, 0f, 0f);

			// Destroy the dragged object as it has now been dropped
			Destroy(go);
		}
	}
}
