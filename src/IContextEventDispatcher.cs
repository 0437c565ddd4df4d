using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Storage change dispatcher; handlers and listeners register by event prefix.
/// </summary>
public interface IContextEventDispatcher : IModelService, IResettable, IServiceBase
{
    event Action Changing;
    event Action Changed;

    /// <summary>
    /// Call this method immediately after game-server or P2P connection, data MUST be ordered,
    /// item of the array must looks like: [JSON] array + event-args: {nonfiltered-path.to.storage-value.1} :=> {args.1}
    /// Example:
    /// data: {"0": "__some_event__.some_sub_event", "1" : "some_val"}
    /// </summary>
    void DispatchStorageEvents(AJSValue changes);
    void AllowGuiEventProcessing();
    /// <summary>
    /// onlyInnerChanges defaults to false; RemoveHandler takes the same prefix and handler pair, so
    /// keep the prefix used here.
    /// </summary>
    void AddHandler(string contextEventPrefix, AContextEventHandler handler, bool onlyInnerChanges = false);
    void RemoveHandler(string contextEventPrefix, AContextEventHandler handler);

    /// <summary>
    /// Listener form of AddHandler, with the same prefix and onlyInnerChanges flag.
    /// </summary>
    void AddContextListener(string contextEventPrefix, IContextEventListener handler, bool onlyInnerChanges = false);
    void RemoveContextListener(string contextEventPrefix, IContextEventListener handler);
}
