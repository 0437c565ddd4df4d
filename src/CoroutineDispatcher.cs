// Coroutine service: runs delayed calls for objects that are not
// MonoBehaviours and can drop all of one owner's pending calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineDispatcher : ServiceBaseMonoBehaviour, IModelService
{
    /// <summary>
    /// There is one Pending per scheduled call. Its flag lets StopForObject cancel a coroutine that
    /// is already waiting.
    /// </summary>
    private class Pending
    {
        public bool Cancelled;
    }

    private static CoroutineDispatcher _instance;
    private readonly Dictionary<object, List<Pending>> _pending = new Dictionary<object, List<Pending>>();

    public static CoroutineDispatcher Instance
    {
        get
        {
            // Adding the component runs Awake, which sets _instance, so the getter can return it
            // on the same call.
            if (_instance == null)
            {
                GameObject go = new GameObject("CoroutineDispatcher");
                DontDestroyOnLoad(go);
                go.AddComponent<CoroutineDispatcher>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // The first dispatcher to wake becomes the instance. Later ones keep working for their own
        // callers but are never returned by Instance.
        if (_instance == null)
            _instance = this;
    }

    /// <summary>Calls method after delay seconds, unless StopForObject(owner) comes first.</summary>
    public void InvokeMethod(object owner, Action method, float delay)
    {
        List<Pending> list;
        // Pending calls are grouped per owner, compared by the owner's Equals, so one owner can
        // cancel all of its calls at once.
        if (!_pending.TryGetValue(owner, out list))
            _pending[owner] = list = new List<Pending>();
        Pending pending = new Pending();
        list.Add(pending);
        StartCoroutine(Run(owner, method, delay, pending));
    }

    public void Invoke(object owner, Action method, float delay)
    {
        InvokeMethod(owner, method, delay);
    }

    public void StopForObject(object owner)
    {
        List<Pending> list;
        if (!_pending.TryGetValue(owner, out list))
            return;
        // The owner's entry is dropped at once and its calls are flagged. Their coroutines still
        // wait out the delay, then end without calling.
        _pending.Remove(owner);
        foreach (Pending pending in list)
            pending.Cancelled = true;
    }

    private IEnumerator Run(object owner, Action method, float delay, Pending pending)
    {
        yield return new WaitForSeconds(delay);
        if (pending.Cancelled)
            yield break;
        List<Pending> list;
        // After the wait, the finished call is removed, and the owner's key goes too once its list
        // is empty, so owners don't pile up in _pending.
        if (_pending.TryGetValue(owner, out list))
        {
            list.Remove(pending);
            if (list.Count == 0)
                _pending.Remove(owner);
        }
        // The method runs after this bookkeeping, so it may schedule again for the same owner
        // without finding stale entries.
        method();
    }
}
