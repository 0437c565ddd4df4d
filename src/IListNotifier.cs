/// <summary>
/// List event handler.
/// </summary>
public delegate void ListEventHandler (object origin, System.EventArgs e);

/// <summary>
/// List notifier.
/// </summary>
public interface IListNotifier
{
    /// <summary>
    /// Occurs when the list changed.
    /// </summary>
    event ListEventHandler OnListChanged;
  
}
