// Active events holder (IActiveEventsHolder / IActiveEnentHolder): which events of the definitions are active or may start, as the shared logic's checkEvents judges them, and the claw the player holds (the shared logic's events.Claw).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DorraLin.DragonLands.EventManager.Models;
using DorraLin.DragonLands.StarterPack.SharedLogic;
using GameData.Definitions.EventManager;

public class ActiveEventsHolder : ServiceBase, IActiveEventsHolder
{
	/// <summary>
	/// Event types the last check flagged true, kept in the check's order. GetActiveEvent and
	/// GetActiveEventDescription read this list.
	/// </summary>
	private readonly List<EventTypes> _active = new List<EventTypes>();
	private readonly List<EventTypes> _canStart = new List<EventTypes>();

	public ActiveEventsHolder()
	{
		// Every collection starts empty, so readers get empty lists before the first
		// UpdateCurrentEvents.
		ActiveHiddenEvents = new ReadOnlyCollection<HiddenEventDefinition>(new HiddenEventDefinition[0]);
		ActiveHiddenModels = new ReadOnlyCollection<HiddenEventModel>(new HiddenEventModel[0]);
		InactiveHiddenModels = new ReadOnlyCollection<HiddenEventModel>(new HiddenEventModel[0]);
		ActiveEvents = new ReadOnlyCollection<EventDefinition>(new EventDefinition[0]);
	}

	/// <summary>Serves both names in the container, as one instance.</summary>
	public static void Register(IServiceContainer container)
	{
		// Each interface is registered only if nothing is registered for it yet, so any earlier
		// registration stays in place.
		if (!container.IsRegistred<IActiveEventsHolder>())
			container.RegisterType<IActiveEventsHolder, ActiveEventsHolder>();
		if (!container.IsRegistred<IActiveEnentHolder>())
			container.RegisterType<IActiveEnentHolder, ActiveEventsHolder>();
	}

	public ReadOnlyCollection<HiddenEventDefinition> ActiveHiddenEvents { get; private set; }
	public ReadOnlyCollection<HiddenEventModel> ActiveHiddenModels { get; private set; }
	public ReadOnlyCollection<HiddenEventModel> InactiveHiddenModels { get; private set; }
	public ReadOnlyCollection<EventDefinition> ActiveEvents { get; private set; }

	public void UpdateCurrentEvents()
	{
		// Rebuilds all state from a single check. Both lists are cleared each time, so an event
		// the check no longer reports disappears.
		EventsCheckResult check = Use<IEventManagerSharedLogicQueries>().CheckEvents();
		Fill(_active, check.ActiveEvents);
		Fill(_canStart, check.CanStartEvents);
		Definitions defs = Use<IDataCenter>().Definitions;
		// Types without a definition are dropped, so ActiveEvents can be shorter than the active
		// list.
		ActiveEvents = new ReadOnlyCollection<EventDefinition>(_active.Select(t => Description(defs, t)).Where(d => d != null).ToList());
		ActiveHiddenEvents = new ReadOnlyCollection<HiddenEventDefinition>(ActiveEvents.OfType<HiddenEventDefinition>().ToList());
		List<HiddenEventModel> active = new List<HiddenEventModel>();
		List<HiddenEventModel> inactive = new List<HiddenEventModel>();
		Claw claw = Use<IDataCenter>().Events.Claw;
		// The claw hidden event is found by its condition string, and the first match is used.
		HiddenEventDefinition clawEvent = defs.HiddenEventTable.HiddenEvents.Values.FirstOrDefault(e => e.Condition == "claw");
		// The claw model needs the player's claw, the claw hidden event and the claw settings. If
		// any one is missing, both hidden-model lists end up empty.
		if (claw != null && clawEvent != null && defs.Claw != null)
		{
			ClawEventModel model = new ClawEventModel(clawEvent, defs.Claw, claw.LifeTime.CreationTime, claw.ClawUsed);
			(model.IsActive(TimeProvider.Instance.GetTime()) ? active : inactive).Add(model);
		}
		ActiveHiddenModels = new ReadOnlyCollection<HiddenEventModel>(active);
		InactiveHiddenModels = new ReadOnlyCollection<HiddenEventModel>(inactive);
	}

	public EventDefinition GetActiveEvent(EventTypes type)
	{
		// Only types the last check found active resolve; any other type gives null even if it has
		// a definition.
		return _active.Contains(type) ? Description(Use<IDataCenter>().Definitions, type) : null;
	}

	public EventDefinition GetCanStartEvent(EventTypes type)
	{
		return _canStart.Contains(type) ? Description(Use<IDataCenter>().Definitions, type) : null;
	}

	public T GetActiveEventDescription<T>() where T : EventDefinition
	{
		Definitions defs = Use<IDataCenter>().Definitions;
		// Returns the first active definition of type T in list order, or null if there is none.
		return _active.Select(t => Description(defs, t)).OfType<T>().FirstOrDefault();
	}

	public MarketSaleDefinition GetActiveMarketEvent()
	{
		return GetActiveEventDescription<MarketSaleDefinition>();
	}

	// The market sale's settings live in their own section (events.market); every other type in events.events.
	private static EventDefinition Description(Definitions defs, EventTypes type)
	{
		// The market type resolves to the sale section only when that section exists; otherwise it
		// is looked up like any other type.
		if (type == EventTypes.market && defs.MarketSale != null)
			return defs.MarketSale;
		EventDefinition def;
		return defs.Events != null && defs.Events.TryGetValue(type, out def) ? def : null;
	}

	/// <summary>
	/// Keeps only flags set to true whose key parses as an EventTypes value; unknown names are
	/// skipped. A null dictionary leaves the list empty. For example, {market: true, x: false}
	/// gives [market].
	/// </summary>
	private static void Fill(List<EventTypes> list, Dictionary<string, bool> flags)
	{
		list.Clear();
		if (flags == null)
			return;
		foreach (KeyValuePair<string, bool> flag in flags)
		{
			EventTypes type;
			if (flag.Value && System.Enum.TryParse(flag.Key, out type))
				list.Add(type);
		}
	}
}
