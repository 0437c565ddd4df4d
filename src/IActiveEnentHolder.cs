/*
 * Exposes read-only collections of active event definitions and of active and inactive
 * hidden-event models, plus UpdateCurrentEvents and container injection.
 */
using System.Collections.ObjectModel;

public interface IActiveEnentHolder : IContainerOwner, IServiceBase
{
    ReadOnlyCollection<HiddenEventDefinition> ActiveHiddenEvents { get; }
    ReadOnlyCollection<HiddenEventModel> ActiveHiddenModels { get; }
    ReadOnlyCollection<HiddenEventModel> InactiveHiddenModels { get; }
    ReadOnlyCollection<EventDefinition> ActiveEvents { get; }
    void UpdateCurrentEvents();
}
