/// <summary>
/// Kinds of change a list can report: an item added, an item removed, or the list sorted.
/// </summary>
public enum ListChangedEvent {
    Added,
    Removed,
    Sorted
}

