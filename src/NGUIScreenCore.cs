/*
 * Exposes the serialized transform that screens are parented under.
 */
using UnityEngine;

public class NGUIScreenCore : MonoBehaviour
{
    [SerializeField]
    private Transform ScreensRoot;

    public Transform Root
    {
        get
        {
            return ScreensRoot;
        }
    }
}
