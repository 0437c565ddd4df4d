using Newtonsoft.Json;

/// <summary>
/// Interface for <see cref="ATask"/> object, can determine the type of the client request
/// that is used for the queue type determining.
/// </summary>
public interface IContainerTask
{
    /// <summary>
    /// Helper for queue type determining (background/fight/gui).
    /// </summary>
    QueueType QueueType { get; }
}
