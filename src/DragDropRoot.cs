using UnityEngine;

/// <summary>
/// If you antipicate that the drag and drop objects may get re-parented by the DragDropSurface objects, but
/// you want to restore this parent once it's done being dragged, you want to have a public transform
/// accessible from all objects that support dragging. Rather than define a public static field (yuck),
/// it's a better idea to have a singleton for tracking that. This class provides such an ability.
/// If you always want your dragged objects to appear on the same panel, simply place this script on
/// that panel and you're done. If the panel can be dynamically created and destroyed, you will
/// have to ensure that only one such script ever gets instantiated at a time.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Root")]
public class DragDropRoot : MonoBehaviour
{
	/// <summary>
	/// Static so any dragged item can reach it without a reference; it stays null until some
	/// instance has woken.
	/// </summary>
	static public Transform root;

	/// <summary>
	/// Each Awake overwrites the static, so the instance that woke last becomes the root.
	/// </summary>
	void Awake () { root = transform; }
}
