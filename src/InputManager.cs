/*
 * Queues UICamera fall-through press, drag and scroll callbacks and sends them once per Update to
 * listeners in descending priority. The first listener whose OnInputCatched returns true becomes
 * the prime listener for that touch id and receives that touch's later events directly until End
 * or Back. Every listener reached in a frame gets OnInputStarted before its first event and
 * OnInputStoped after all events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class InputManager : MonoBehaviour {

    public class InputEvent : GameInput.InputEvent
    {
        /// <summary>
        /// Takes the touch id, last position and touch count from UICamera at the moment the event
        /// is created.
        /// </summary>
        public InputEvent(Type _type, float _scrollDelta = 0)
            : base(_type, UICamera.currentTouchID.ToString(), UICamera.lastTouchPosition, UICamera.touchCount, _scrollDelta)
        {
        }
     }
    private LinkedList<IInputListener> mListenerList = new LinkedList<IInputListener>();
    /// <summary>
    /// Maps each listener to its list node, for duplicate checks and direct removal.
    /// </summary>
    private Dictionary<IInputListener, LinkedListNode<IInputListener>> mHash = new Dictionary<IInputListener, LinkedListNode<IInputListener>>();
    /// <summary>
    /// Prime listener per touch id.
    /// </summary>
    private Dictionary<string, IInputListener> mPrimeListeners = new Dictionary<string, IInputListener>();
    private LinkedList<IInputListener> mPreparedListeners = new LinkedList<IInputListener>();
    private LinkedList<InputEvent> mEvents = new LinkedList<InputEvent>();
    private void Awake()
    {
        // Sends UICamera's fall-through events to this object's OnPress, OnDrag and OnScroll.
        UICamera.fallThrough = gameObject;
    }
	void OnDestroy()
	{
        UICamera.fallThrough = null;
	}
    void OnPress(bool _isDown)
    {
        if (_isDown) {
            mEvents.AddLast(new InputEvent(InputEvent.Type.Start));
        } else {
            mEvents.AddLast(new InputEvent(InputEvent.Type.End));
        }   
    }
    void OnDrag(Vector2 _delta)
    {
        mEvents.AddLast(new InputEvent(InputEvent.Type.Move));
    }

    void OnScroll(float _delta)
    {
        mEvents.AddLast(new InputEvent(InputEvent.Type.Scroll, _delta));
    }
	void Update () 
	{
		if (mEvents.Count == 0)
			return;
        foreach (var e in mEvents)
        {
            NotifyListeners(e);
        }
        // Ends the frame for each listener that received something.
        foreach (var listener in mPreparedListeners)
        {
            listener.OnInputStoped();
        }
        mPreparedListeners.Clear();
        mEvents.Clear();
	}
    public void AddListener(IInputListener _listener)
    {
        if (_listener == null) {
            Debug.LogError("_listener is null");
            return;
        }
        if (mHash.ContainsKey(_listener))
			return;

        // The new listener goes before the first one with strictly lower priority, so equal
        // priorities keep the order they were added in.
        var next = mListenerList.First;
        //Ищем,куда пихнуть листнера , первый найденный с меньшим приоритетом , перед ним, или мы в конце
        for (; next != null; next = next.Next)
		{
            if (next.Value.Priority < _listener.Priority)
                break;
		}
        var node = new LinkedListNode<IInputListener>(_listener);
		if (next == null)
		{
            mListenerList.AddLast(node);
        }
        else {
            mListenerList.AddBefore(next, node);
        }
        mHash.Add(_listener, node);
        _listener.NoMoreNeedsToBePrime += OnNoMoreNeedsToBePrime;
    }
    public void RemoveListener(IInputListener _listener)
    {
        if (!mHash.ContainsKey(_listener))
            return;

        _listener.NoMoreNeedsToBePrime -= OnNoMoreNeedsToBePrime;
        mListenerList.Remove(mHash[_listener]);
        mHash.Remove(_listener);
        // Clears any prime registrations the removed listener still held.
        OnNoMoreNeedsToBePrime(_listener);
    }
    void NotifyListeners(InputEvent _event)
    {
        //Если уже есть приоритетные, то не пихаем все
        if (_event.CurrentType != InputEvent.Type.Start && mPrimeListeners.ContainsKey(_event.CurrentEventId)) {
            CheckForPrepared(mPrimeListeners[_event.CurrentEventId]);
            mPrimeListeners[_event.CurrentEventId].OnInputCatched(_event);
        }else {
            //создаем копию, потому мы модифицируем коллекцию внутри цикла.
            var copyCollection = new LinkedList<IInputListener>(mListenerList);
            foreach (var listener in copyCollection)
            {
                CheckForPrepared(listener);
                if (listener.OnInputCatched(_event)) {
                    mPrimeListeners[_event.CurrentEventId] = listener;
                    break;
                }
            }
        }
        // Once a touch ends, its next Start is offered to all listeners again.
        if (_event.CurrentType == InputEvent.Type.End || _event.CurrentType == InputEvent.Type.Back)
        {
            mPrimeListeners.Remove(_event.CurrentEventId);
        }
    }
    /// <summary>
    /// Marks the listener as reached this frame and calls its OnInputStarted only on the first
    /// contact.
    /// </summary>
    void CheckForPrepared(IInputListener _listener)
    {
        if (mPreparedListeners.Contains(_listener))
            return;

        mPreparedListeners.AddLast(_listener);
        _listener.OnInputStarted();
    }
    void OnNoMoreNeedsToBePrime(IInputListener _source)
    {
        // Keys are collected first because the dictionary cannot change while it is being
        // enumerated.
        var toRemove = new LinkedList<string>();
        foreach (var kv in mPrimeListeners)
        {
            if (kv.Value == _source)
            {
                toRemove.AddLast(kv.Key);
            }
         }
        foreach (var key in toRemove)
        {
            mPrimeListeners.Remove(key);
        }
            
    }
}
