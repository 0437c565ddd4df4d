using UnityEngine;

/// <summary>
/// Example script showing how easy it is to add a drop area to an object.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Container")]
public class DragDropContainer : MonoBehaviour
{
	// In this example it actually doesn't need to do anything, but it could play effects, enable/disable
	// some widget to provide additional feedback, etc.
}
