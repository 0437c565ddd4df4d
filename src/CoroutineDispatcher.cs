// Stand-in for the game's coroutine service: runs delayed calls for objects that are not
// MonoBehaviours and can stop all of one owner's pending calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineDispatcher : ServiceBaseMonoBehaviour
{
    private static CoroutineDispatcher _instance;
    private readonly Dictionary<object, List<Coroutine>> _pending = new Dictionary<object, List<Coroutine>>();

    public static CoroutineDispatcher Instance
    {
        get
        {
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
        if (_instance == null)
            _instance = this;
    }

    /// <summary>Calls method after delay seconds, unless StopForObject(owner) comes first.</summary>
    public void InvokeMethod(object owner, Action method, float delay)
    {
        List<Coroutine> list;
        if (!_pending.TryGetValue(owner, out list))
            _pending[owner] = list = new List<Coroutine>();
        Coroutine[] handle = new Coroutine[1];
        handle[0] = StartCoroutine(Run(owner, method, delay, handle));
        list.Add(handle[0]);
    }

    public void Invoke(object owner, Action method, float delay)
    {
        InvokeMethod(owner, method, delay);
    }

    public void StopForObject(object owner)
    {
        List<Coroutine> list;
        if (!_pending.TryGetValue(owner, out list))
            return;
        _pending.Remove(owner);
        foreach (Coroutine coroutine in list)
            StopCoroutine(coroutine);
    }

    private IEnumerator Run(object owner, Action method, float delay, Coroutine[] handle)
    {
        yield return new WaitForSeconds(delay);
        List<Coroutine> list;
        if (_pending.TryGetValue(owner, out list))
        {
            list.Remove(handle[0]);
            if (list.Count == 0)
                _pending.Remove(owner);
        }
        method();
    }
}
