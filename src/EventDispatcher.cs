// Event dispatcher (IEventDispatcher): each published event reaches the handlers subscribed for its type, in the order they subscribed.
using System;
using System.Collections.Generic;

public class EventDispatcher : ServiceBase, IEventDispatcher
{
    /// <summary>
    /// Pairs each owner with one handler; an owner can hold several handlers for different event
    /// types.
    /// </summary>
    private readonly List<KeyValuePair<object, Delegate>> _subscribers = new List<KeyValuePair<object, Delegate>>();

    public void Publish<T>(T anEvent) where T : IEvent
    {
        // Walks a snapshot so handlers can subscribe or unsubscribe while an event is published;
        // the Contains check skips subscribers removed earlier in the same publish.
        foreach (KeyValuePair<object, Delegate> subscriber in _subscribers.ToArray())
        {
            // A delegate that cannot be cast to Action<T> yields null and is skipped.
            Action<T> handler = subscriber.Value as Action<T>;
            if (handler != null && _subscribers.Contains(subscriber))
                handler(anEvent);
        }
    }

    public void Subscribe<T>(IViewModel target, Action<T> onAction) where T : IEvent
    {
        _subscribers.Add(new KeyValuePair<object, Delegate>(target, onAction));
    }

    public void Subscribe<T>(IServiceBase target, Action<T> onAction) where T : IEvent
    {
        _subscribers.Add(new KeyValuePair<object, Delegate>(target, onAction));
    }

    public void Unsubscribe(IViewModel target)
    {
        // Removes every handler of the target, matched by reference.
        _subscribers.RemoveAll(subscriber => ReferenceEquals(subscriber.Key, target));
    }
}
