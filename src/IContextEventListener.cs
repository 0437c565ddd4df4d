using UnityEngine;

/// <summary>
/// Listener, that will called up when any changes of storage occured. 
/// </summary>
public interface IContextEventListener
{
    /// <summary>
    /// Gets no change details; the listener reads the storage itself.
    /// </summary>
    void NotifyContextChanged();
}
