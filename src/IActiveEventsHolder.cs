// IActiveEventsHolder: IActiveEnentHolder (the same holder under its misspelt name) with the event look-ups its callers use; one holder serves both names.
using GameData.Definitions.EventManager;

public interface IActiveEventsHolder : IActiveEnentHolder, IViewService, IModelService
{
	/// <summary>The active event of that type, or null.</summary>
	EventDefinition GetActiveEvent(EventTypes type);

	/// <summary>The event of that type that may start now, or null.</summary>
	EventDefinition GetCanStartEvent(EventTypes type);

	/// <summary>The first active event whose definition is a T, or null.</summary>
	T GetActiveEventDescription<T>() where T : EventDefinition;

	MarketSaleDefinition GetActiveMarketEvent();
}
