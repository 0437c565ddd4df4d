// Stand-in for NGUI: UICamera, the input source of the UI and the state of the current event.
// Nothing dispatches device input here; the static state stays as set (by the game or a test).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public bool useMouse = true;
    public bool useTouch = true;
    public bool useKeyboard = true;
    public bool useController = true;

    /// <summary>Receives the events that hit no widget.</summary>
    public static GameObject fallThrough;
    public static GameObject hoveredObject;
    public static RaycastHit lastHit;
    public static Vector2 lastTouchPosition = Vector2.zero;
    public static int currentTouchID = -1;
    public static int touchCount;

    /// <summary>True while a text input is selected.</summary>
    public static bool inputHasFocus
    {
        get { return UIInput.selection != null; }
    }
}
