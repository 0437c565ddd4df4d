/*
 * Keeps a single persistent game object that listens for three notification names and, on each,
 * rebuilds cached snapshots of active hidden events, active timed events and the player's current
 * "claw" hidden-event models. Callers read these properties, which stay empty until the first
 * notification arrives.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

public class EventObserver : MonoBehaviour
{
	private static EventObserver _eventObserver;

	public ReadOnlyCollection<HiddenEventDefinition> ActiveHiddenEvents { get; private set; }

	public ReadOnlyCollection<EventDefinition> ActiveEvents { get; private set; }

	public HiddenEventModel CurrentClaw { get; private set; }

	public HiddenEventModel CurrentAnyClaw { get; private set; }

	public static EventObserver Instance => _eventObserver;

	public void Awake()
	{
		// Drops the three registrations held by the current Instance before adding new ones.
		Unsubscribe();
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHiddenEventChanged");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHiddenModelEventChanged");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnEventChanged");
		// Empty collections keep the properties non-null before any notification arrives.
		ActiveHiddenEvents = new ReadOnlyCollection<HiddenEventDefinition>(new HiddenEventDefinition[0]);
		ActiveEvents = new ReadOnlyCollection<EventDefinition>(new EventDefinition[0]);
		D.Log("Event observer subscribed");
	}

	/// <summary>
	/// All three handlers ignore the notification payload and fully recompute the snapshots.
	/// </summary>
	public void OnHiddenEventChanged(NotificationCenter.Notification notification)
	{
		UpdateCurrentEvents();
	}

	public void OnHiddenModelEventChanged(NotificationCenter.Notification notification)
	{
		UpdateCurrentEvents();
	}

	public void OnEventChanged(NotificationCenter.Notification notification)
	{
		UpdateCurrentEvents();
	}

	private void UpdateCurrentEvents()
	{
		D.Log("Update current events...");
		// One timestamp is shared by GetEvents and IsActive, so both results refer to the same
		// moment.
		double time = TimeProvider.Instance.GetTime();
		ActiveHiddenEvents =
			new ReadOnlyCollection<HiddenEventDefinition>(Locator.Def.HiddenEventTable.GetActiveEvents().ToList());
		ActiveEvents = new ReadOnlyCollection<EventDefinition>(Locator.Def.GetEvents(time).ToList());
		List<HiddenEventDefinition> activeClawDefinitions = (from x in Locator.Def.HiddenEventTable.GetActiveEvents()
			where x.Condition == "claw"
			select x).ToList();
		List<HiddenEventModel> clawModels = (from x in ((PlayerModel)Locator.Player).HiddenEvents.Values
			where x.Definition.Condition == "claw"
			select x).ToList();
		if (activeClawDefinitions.Count > 1)
		{
			D.LogWarning("Active hidden events with claw: " + activeClawDefinitions.Count);
		}

		// Both are cleared first, so with no match they stay null. When several models match, the
		// last one enumerated wins: with two models both active, CurrentClaw holds the second.
		CurrentAnyClaw = null;
		CurrentClaw = null;
		foreach (HiddenEventModel item in clawModels)
		{
			if (activeClawDefinitions.Contains(item.Definition))
			{
				CurrentAnyClaw = item;
			}

			if (item.IsActive(time))
			{
				CurrentClaw = item;
			}
		}
	}

	public static void Initialize()
	{
		// Repeated calls reuse the existing instance, and DontDestroyOnLoad keeps it alive across
		// scene loads.
		if (_eventObserver == null)
		{
			_eventObserver = new GameObject("EventObserver").AddComponent<EventObserver>();
			Object.DontDestroyOnLoad(_eventObserver.gameObject);
		}
	}

	public static void Unsubscribe()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(Instance, "OnHiddenEventChanged");
		NotificationCenter.DefaultCenter.RemoveObserver(Instance, "OnHiddenModelEventChanged");
		NotificationCenter.DefaultCenter.RemoveObserver(Instance, "OnEventChanged");
	}
}
