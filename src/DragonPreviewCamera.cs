/*
 * Holds team and arrow pivot transforms and lazily caches the Camera on the same object, which
 * RequireComponent ensures exists.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
[RequireComponent(typeof(Camera))]
public class DragonPreviewCamera : MonoBehaviour
{
    public Transform[] TeamPivots;

    // ReSharper disable once InconsistentNaming
    public Transform ArrowPivot;

    private Camera _cachedCamera;

    public Camera PreviewCamera
    {
        get
        {
            if (_cachedCamera == null)
            {
                _cachedCamera = GetComponent<Camera>();
            }
            return _cachedCamera;
        }
    }
}
