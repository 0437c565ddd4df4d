/*
 * An empty IEvent implementation that carries no data at all.
 */
using GameData.Definitions;
using GameData.Models;

public class LibraryBoolUsedEvent : IEvent
{
}
