using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Inbox service.
/// </summary>
public interface IInboxManager : IViewService
{
    InboxData[] Items { get; }
    bool IsEmpty { get; }

    bool IsInitialized { get; }
    /// <summary>
    /// A settable callback, not an event, so assigning it replaces any earlier handler.
    /// </summary>
    Action OnInitialized { get; set; }

    /// <summary>
    /// Raised when changes occures.
    /// </summary>
    event Action OnItemsChanged;

    /// <summary>
    /// Refreshs inbox.
    /// </summary>
    void Refresh();

    /// <summary>
    /// Remove inbox item.
    /// </summary>
    /// <param name="item">Item.</param>
    void RemoveItem(InboxData item);

    /// <summary>
    /// Opens nexts item in the bunch and updates inbox.
    /// </summary>
    /// <param name="group">Items bunch.</param>
    /// <param name="numToOpen">Number.</param>
    void OpenNextItems(InboxGroup group, int numToOpen);
}
