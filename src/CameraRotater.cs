/*
 * Turns drag deltas into camera orbits: each axis may be flipped, then scaled by mRotationSpeed
 * over GUIManager.I.YRate for CameraMover.MoveAround.
 */
using UnityEngine;

public class CameraRotater : MonoBehaviour
{
    public float mRotationSpeed = 0.04f;
    public bool mReverseX;
    public bool mReverseY;
    public CameraMover CameraMover { private get; set; }
    void OnDrag(Vector2 _delta) {
        // Drags do nothing until CameraMover is set.
        if (CameraMover != null)
            CameraMover.MoveAround(new Vector2(
            (mReverseX ? -1 : 1) * _delta.x,
            (mReverseY ? -1 : 1) * _delta.y) /
                GUIManager.I.YRate * mRotationSpeed);
    }
}
