// The members of the input manager that the boot calls: the scene's instance, clearing, and listeners of the GameInput kind.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class InputManager
{
    private static InputManager sInstance;

    /// <summary>The scene's input manager; made on first use when the scene holds none.</summary>
    public static InputManager Instance
    {
        get
        {
            if (sInstance == null)
                sInstance = (FindObjectOfType(typeof(InputManager)) as InputManager) ?? new GameObject("InputManager").AddComponent<InputManager>();
            return sInstance;
        }
    }

    /// <summary>A GameInput listener takes part in the same priority order, one event at a time.</summary>
    public void AddListener(GameInput.IInputListener _listener)
    {
        AddListener(new GameInputListener(_listener));
    }

    public void ClearListeners()
    {
        foreach (var listener in new List<IInputListener>(mHash.Keys))
            RemoveListener(listener);
    }

    private class GameInputListener : IInputListener
    {
        private readonly GameInput.IInputListener mInner;

        public GameInputListener(GameInput.IInputListener _inner)
        {
            mInner = _inner;
        }

        public int Priority { get { return mInner.Priority; } }

        public event Action<IInputListener> NoMoreNeedsToBePrime { add { } remove { } }

        public void OnInputStarted()
        {
        }

        public bool OnInputCatched(InputEvent _event)
        {
            if (!mInner.Enabled)
                return false;
            bool caught = mInner.OnInputCatched(new GameInput.InputEvent[] { _event });
            if (_event.CurrentType == InputEvent.Type.End || _event.CurrentType == InputEvent.Type.Back)
                mInner.OnInputFinished();
            return caught;
        }

        public void OnInputStoped()
        {
        }
    }
}
