// Per-frame update hook: runs the added handlers once each frame.
using System;
using UnityEngine;

public class UpdateEventProvider : MonoBehaviour
{
    private static UpdateEventProvider sInstance;
    private Action mHandlers;

    public static void Add(Action _handler)
    {
        // The first Add creates a host object that survives scene loads; later calls reuse it. If
        // that object has been destroyed, Unity's null check makes the next Add create a new one.
        if (sInstance == null)
        {
            GameObject go = new GameObject("UpdateEventProvider");
            DontDestroyOnLoad(go);
            sInstance = go.AddComponent<UpdateEventProvider>();
        }
        // Adding the same handler twice makes it run twice per frame; each Remove takes away one
        // of them.
        sInstance.mHandlers += _handler;
    }

    public static void Remove(Action _handler)
    {
        // Remove before any Add does nothing.
        if (sInstance != null)
            sInstance.mHandlers -= _handler;
    }

    private void Update()
    {
        if (mHandlers != null)
            mHandlers();
    }
}
