/*
 * Subscribes CustomLogger to Unity's log while this component lives, then unsubscribes and
 * disposes it.
 */
using UnityEngine;

public class CustomLoggerRegisterCallbackGO : MonoBehaviour
{
    void Awake()
    {
        CustomLogger.SubscribeToUnityLog();
    }

    void OnDestroy()
    {
        CustomLogger.UnSubscribeToUnityLog();
        CustomLogger.OnNeedDispose();
    }
}
