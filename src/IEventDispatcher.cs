using System;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// Base event dispatcher among client objects like ViewModel and ViewService and ModelService.
/// </summary>
public interface IEventDispatcher : IModelService, IViewService, IServiceBase
{
    /// <summary>
    /// Publish the specified event (anEvent throws AssertNotNull)
    /// Provide event rising for all objects subscribed to the specified event.
    /// All subscribers will get the event in the order they were subscribed including the current sender.
    /// </summary>
    /// <param name="anEvent">The event,that will be handled by all subscribers.</param>
    void Publish<T>(T anEvent) where T: IEvent;

    /// <summary>
    /// Subscribe the specified target object (target throws AssertNotNull) and onAction for specified event (type) T. 
    /// All unsubscribed ViewModels will get the event in the order they were subscribed.
    /// </summary>
    /// <param name="target">Target that outcomes the event.</param>
    /// <param name="onAction">Delegate for handling the event [type] T.</param>
    void Subscribe<T>(IViewModel target, Action<T> onAction) where T:IEvent;

    /// <summary>
    /// Subscribe the specified target object (target throws AssertNotNull) and onAction for specified event (type) T. 
    /// Use the method to subscribe other services on events.
    /// All unsubscribed objects will get the event in the order they were subscribed.
    /// </summary>
    /// <param name="target">Target that outcomes the event.</param>
    /// <param name="onAction">Delegate for handling the event [type] T.</param>
    void Subscribe<T>(IServiceBase target, Action<T> onAction) where T:IEvent;

    /// <summary>
    /// Unsubscribe the specified target.
    /// After unsubscribing target will be deleted from the pool storage.
    /// </summary>
    /// <param name="target">Target that no longer wants listen the events.</param>
    void Unsubscribe(IViewModel target);
}
