// Stand-in for the HUD Text add-on of NGUI: HUDRoot, the object the floating texts are created under.
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
    public static GameObject go;

    private void Awake()
    {
        go = gameObject;
    }

    private void OnDestroy()
    {
        if (go == gameObject) go = null;
    }
}
