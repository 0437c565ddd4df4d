// Stand-in for the HUD Text add-on of NGUI: UIFollowTarget, keeps a UI object over a 3D target seen by the game camera.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    /// <summary>The camera that sees the target; the main camera when none is set.</summary>
    // Not stored, so that a placeholder object does not get a blank camera here.
    [System.NonSerialized] public Camera gameCamera;
    private bool mVisible = true;

    // UI units are screen pixels with the origin at the screen's centre.
    private void LateUpdate()
    {
        Camera cam = gameCamera != null ? gameCamera : Camera.main;
        if (target == null || cam == null) return;
        Vector3 pos = cam.WorldToViewportPoint(target.position);
        bool visible = pos.z > 0f && pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f;
        if (visible)
        {
            transform.localPosition = new Vector3((pos.x - 0.5f) * Screen.width, (pos.y - 0.5f) * Screen.height, 0f);
        }
        // Children are switched off while the target is off screen.
        if (visible != mVisible)
        {
            mVisible = visible;
            for (int i = 0; i < transform.childCount; ++i) NGUITools.SetActive(transform.GetChild(i).gameObject, visible);
        }
    }
}
