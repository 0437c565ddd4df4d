// Storage change dispatcher: hands each [path, value] change of a command or
// of the server's state to the models registered for the path's prefix, and tells the listeners.
using System;
using System.Collections.Generic;
using System.Linq;

public class ContextEventDispatcher : ServiceBase, IContextEventDispatcher
{
    private class Subscription
    {
        public string Prefix;
        public bool OnlyInnerChanges;
        public AContextEventHandler Handler;
        public IContextEventListener Listener;

        public bool Matches(string path)
        {
            return string.IsNullOrEmpty(Prefix) || Prefix == path || path.StartsWith(Prefix + ".", StringComparison.Ordinal);
        }
    }

    private static readonly AJSValue Removed = new HaxeFactory.HaxeValue(null);
    private readonly List<Subscription> _subscriptions = new List<Subscription>();
    private readonly HashSet<IContextEventListener> _pendingListeners = new HashSet<IContextEventListener>();
    private bool _guiEventsAllowed;

    public event Action Changing;
    public event Action Changed;

    /// <summary>
    /// changes: an array of [path, value]; each goes, in order, to every handler whose prefix it is
    /// under. Listeners hear once per call, and only after AllowGuiEventProcessing; until then they
    /// are told when it is called.
    /// </summary>
    public void DispatchStorageEvents(AJSValue changes)
    {
        if (changes == null || changes.IsNull)
            return;
        if (Changing != null)
            Changing();
        HashSet<IContextEventListener> listeners = new HashSet<IContextEventListener>();
        foreach (AJSValue change in changes.ToList())
        {
            string path = change[0].AsString;
            AJSValue value = change[1];
            string[] splitPath = path.Split('.');
            foreach (Subscription subscription in _subscriptions.ToList())
            {
                if (!subscription.Matches(path))
                    continue;
                if (subscription.Handler == null)
                    listeners.Add(subscription.Listener);
                else if (subscription.OnlyInnerChanges && subscription.Prefix == path)
                {
                    if (change.Size > 2)
                        HandleRemoved(subscription.Handler, splitPath, change[2]);
                    HandleInner(subscription.Handler, splitPath, value);
                }
                else
                    subscription.Handler.HandleContextEvent(splitPath, value);
            }
        }
        if (_guiEventsAllowed)
            Notify(listeners);
        else
            _pendingListeners.UnionWith(listeners);
        if (Changed != null)
            Changed();
    }

    /// <summary>
    /// A whole-object change reaches a handler that takes only inner changes as one change per inner
    /// value, outer before inner: "map" as map.items, map.items.1, map.items.1.state, ...
    /// </summary>
    private static void HandleInner(AContextEventHandler handler, string[] path, AJSValue value)
    {
        foreach (string key in value.GetPropertyNames())
        {
            string[] innerPath = path.Concat(new[] { key }).ToArray();
            handler.HandleContextEvent(innerPath, value[key]);
            HandleInner(handler, innerPath, value[key]);
        }
    }

    /// <summary>
    /// The value a whole-object change replaces (a room switch's map) leaves such a handler first, as
    /// nulls inner before outer: map.items.1.state, map.items.1, map.items, ...
    /// </summary>
    private static void HandleRemoved(AContextEventHandler handler, string[] path, AJSValue old)
    {
        foreach (string key in old.GetPropertyNames())
        {
            string[] innerPath = path.Concat(new[] { key }).ToArray();
            HandleRemoved(handler, innerPath, old[key]);
            handler.HandleContextEvent(innerPath, Removed);
        }
    }

    public void AllowGuiEventProcessing()
    {
        _guiEventsAllowed = true;
        List<IContextEventListener> pending = _pendingListeners.ToList();
        _pendingListeners.Clear();
        Notify(pending);
    }

    private static void Notify(IEnumerable<IContextEventListener> listeners)
    {
        foreach (IContextEventListener listener in listeners)
            listener.NotifyContextChanged();
    }

    public void AddHandler(string contextEventPrefix, AContextEventHandler handler, bool onlyInnerChanges = false)
    {
        _subscriptions.Add(new Subscription { Prefix = contextEventPrefix, Handler = handler, OnlyInnerChanges = onlyInnerChanges });
    }

    public void RemoveHandler(string contextEventPrefix, AContextEventHandler handler)
    {
        _subscriptions.RemoveAll(s => s.Prefix == contextEventPrefix && s.Handler == handler);
    }

    public void AddContextListener(string contextEventPrefix, IContextEventListener handler, bool onlyInnerChanges = false)
    {
        _subscriptions.Add(new Subscription { Prefix = contextEventPrefix, Listener = handler, OnlyInnerChanges = onlyInnerChanges });
    }

    public void RemoveContextListener(string contextEventPrefix, IContextEventListener handler)
    {
        _subscriptions.RemoveAll(s => s.Prefix == contextEventPrefix && s.Listener == handler);
        _pendingListeners.Remove(handler);
    }

    public void Reset()
    {
        _subscriptions.Clear();
        _pendingListeners.Clear();
        _guiEventsAllowed = false;
    }
}
