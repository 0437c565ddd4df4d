/*
 * Draws a software cursor as an NGUI sprite that follows the mouse every frame. It shows the
 * sprite only while the pointer is within the screen bounds and publishes that state in the static
 * isActive. CursorManager swaps sprites through SetCursor.
 */
using UnityEngine;

[RequireComponent (typeof (UIPanel))]
public class CursorWidget : MonoBehaviour {
    [SerializeField] private UIPanel target;
    [SerializeField] private UISprite cursor;
    UIRoot root;

    public static bool isActive;

    /// <summary>
    /// Falls back to the panel on this object and the first child UISprite when the serialized
    /// references are unset.
    /// </summary>
    void Awake()
    {
        if(target == null)
        {
            target = gameObject.GetComponent<UIPanel>();
        }

        if(cursor == null)
        {
            cursor = gameObject.GetComponentInChildren<UISprite>();
        }
    }

    public UIAtlas CursorAtlas{
        get {
            return cursor.atlas;
        }
    }

    public GameObject Cursor{
        get {
            return cursor.gameObject;
        }
    }

    void Update()
    {
		// The sprite object is switched off here each frame, then re-enabled through NGUITools
		// below only if the pointer is inside the screen.
		if(Cursor.activeSelf)
		{
			Cursor.SetActive(false);
		}
        // The panel depth is reasserted every frame.
        target.depth = 10001;
        isActive = CheckCursorVisible ();
        if (isActive && !cursor.gameObject.activeSelf) {
            NGUITools.SetActive (cursor.gameObject, true);
        } 
        if(!isActive && cursor.gameObject.activeSelf) {
            NGUITools.SetActive (cursor.gameObject, false);
        }
        if(isActive) {
            // The offset by half the screen puts the screen centre at local (0,0). On 1920x1080, a
            // mouse at (960,540) maps to (0,0) and one at (0,0) maps to (-960,-540).
            cursor.transform.localPosition = new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2);
        }
    }

    bool CheckCursorVisible() {
        var mousePosition = Input.mousePosition;
        // The bounds are inclusive, so x equal to Screen.width still counts as visible.
        var isVisible = !(mousePosition.x < 0 || mousePosition.x > Screen.width || mousePosition.y < 0 || mousePosition.y > Screen.height);
        return isVisible;
    }

    public void SetCursor(string _spriteName)
    {
        cursor.spriteName = _spriteName;
        // Resizes the sprite to the native size of the newly named sprite.
        cursor.MakePixelPerfect ();
    }

    void OnDestroy() {
        Cursor.SetActive(true);
    }
}
