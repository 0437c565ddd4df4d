/*
 * Shows an obstacle location that holds dragons, placing each Creature under a child slot of the
 * instance's "Locations" transform. In states 1 and 2 it also spawns substitution creatures, one
 * per BoughtDragons entry, each loaded asynchronously. A flag stops them being spawned twice until
 * the model returns to state 0. A creature goes into the first empty slot, or else into the slot
 * already named after it, which is emptied first. The slot is then renamed "creatureName:info".
 * The "DestroyEffect" child is active only in state 1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using GameData.Models.Map;
using UnityEngine;
using UnityEngine.Assertions;
using Object = UnityEngine.Object;

public class DragonObstacleMapObjectView : DragonLocationView<DragonObstacleMapObjectModel>
{
	/// <summary>
	/// Set once substitutions have been requested; cleared when the state returns to 0.
	/// </summary>
	private bool mSubstitutionsInitialized;
	private readonly List<Creature> mSubstitutionCreatures = new List<Creature>();

	public DragonObstacleMapObjectView(DragonObstacleMapObjectModel model, IServiceContainer container) : base (model, container)
	{}

	protected override void InitDone()
	{
		base.InitDone();
		SetSubstitutionDragons();
	}

	public override void ShowScreen()
	{
		// The last state opens no screen.
		if (!Initialized || Model.StateId == Model.Definition.States.Count - 1)
		{
			return;
		}

		GuiManager.I.ShowScreen<ScreenObstacleMediator>().Init(this);
	}

	private void SetDestroyEffectPoint()
	{
		var destroy = GameInstance.transform.Find("DestroyEffect");
		if (destroy != null)
		{
			destroy.gameObject.SetActive(Model.StateId == 1);

			var obstacle = GameInstance.GetComponent<DragonObstacle>();
			if (obstacle != null)
			{
				obstacle.IsDestroyEffectRunnning = Model.StateId == 1;
			}
		}
		else if(!Model.Definition.IsRuin)
		{
			// Ruins may lack DestroyEffect; any other definition without it is logged as an error.
			DebugLogs.D.LogError("Common", string.Format("'{0}' should has DestroyEffect", GameInstance.name));
		}
	}

	protected override void CreateGameView(Action done)
	{
		base.CreateGameView(() =>
			{
				// In state 0 the island mover is enabled with its port at the model position,
				// before the caller's callback runs.
				if (Model.StateId == 0)
				{
					var mover = GameInstance.GetComponent<QuestIslandMover>();
					if (mover != null)
					{
						mover.Port = Model.Position;
						mover.enabled = true;
					}
				}
				done();
				SetDestroyEffectPoint();
			});
	}

	protected override void StateIdChangedHandler(ObjectModelEvent _event)
	{
		base.StateIdChangedHandler(_event);
		if (Model.StateId == 0)
		{
			// Resetting here lets a later move into state 1 or 2 spawn the substitutions again.
			mSubstitutionsInitialized = false;
		}
		WhenInstantiated(SetSubstitutionDragons);
	}

	private void AddSubstitution(string _prefabId, string info)
	{
		// Clean
		if (GameInstance == null)
		{
			return;
		}
		// The instance ID is captured so the async callback can detect that the instance was
		// replaced or destroyed during loading.
		int id = GameInstance.GetInstanceID();
		ResourceStorage.Instance.Get<Object>(DragonObjectView.GetGrownPrefabName(_prefabId), GameInstance, (_prefab =>
			{
				// Clean
				if (GameInstance == null || GameInstance.GetInstanceID() != id)
				{
					return;
				}
				var go = Object.Instantiate(_prefab) as GameObject;
				// Clean
				if (go == null)
				{
					return;
				}
				var creature = go.GetComponent<Creature>();
				// 0 is the same value LevelToGrow gives for level 5 and above.
				creature.Grow = 0;
				mSubstitutionCreatures.Add(creature);
				SetCreature(creature, "sub prefabId:" + _prefabId + " " + info);
			}), false, true);
	}

	public void SetSubstitutionDragons()
	{
		// Only states 1 and 2 spawn substitutions.
		if (Model.StateId > 0 && Model.StateId < 3 && !mSubstitutionsInitialized)
		{
			var substitutions = Model.BoughtDragons;
			foreach (var _prefabId in substitutions)
			{
				AddSubstitution(_prefabId, "bought");
			}
			mSubstitutionsInitialized = true;
		}
	}

	public override void SetDragon(DragonObjectView dragon)
	{
		WhenInstantiated(() =>
			{
				var childId = dragon.Model.ItemId;
				// A dragon without a game instance is not placed; otherwise it is placed and its
				// instance made active.
				if (dragon.GameInstance != null)
				{
					SetCreature(dragon.Creature, "id:" + childId);
					dragon.GameInstance.SetActive(true);
				}
			});
	}

	private void SetCreature(Creature creature, string info)
	{
		var locationsRoot = GameInstance.transform.Find("Locations");
		if (locationsRoot == null)
		{
			DebugLogs.D.LogError("View", string.Format("Can't find locations root in '{0}' while place dragon '{1}'", GameInstance, creature));
			return;
		}
		var suitableLocation = GetSuitableLocation(locationsRoot, creature, info);
		if (suitableLocation == null)
		{
			return;
		}
		// The rename lets a later placement of the same creature and info find this slot by name.
		suitableLocation.name = GetLocationName(creature, info);
		AssignCreature(creature, suitableLocation);

		var animationController = locationsRoot.GetComponent<Animation>();
		if (animationController == null)
		{
			DebugLogs.D.LogError("Common", string.Format("'{0}' has no attached animation", GameInstance.name));
			return;
		}
		// Play is called only when the animation is already playing; a stopped animation stays
		// stopped.
		if (animationController.isPlaying)
		{
			animationController.Play();
		}
	}

	private static void AssignCreature(Creature creature, Transform suitableLocation)
	{
		creature.transform.parent = suitableLocation;
		creature.transform.localPosition = Vector3.zero;
		creature.transform.localRotation = Quaternion.identity;
		creature.RemoveZone();
		creature.SetState(Creature.MoveState.WALK);
	}

	private Transform GetSuitableLocation(Transform locationsRoot, Creature creature, string info)
	{
		// Enumerating a Transform yields only its direct children, so each slot is one child of
		// Locations.
		var locations = locationsRoot.OfType<Transform>().ToList();
		if (locations.Count == 0)
		{
			DebugLogs.D.LogError("View", string.Format("Can't find any location in '{0}' while place dragon '{1}'  into", GameInstance, creature));
			return null;
		}

		string suitableLocationName = GetLocationName(creature, info);
		var children = locationsRoot.GetComponentsInChildren<Creature>();
		// A creature already anywhere under Locations keeps its current parent.
		if (children.Contains(creature))
		{
			DebugLogs.D.LogWarning("View", string.Format("Creature {0} has been added already", creature));
			return creature.transform.parent;
		}
		// Free slots win. Otherwise, if every slot is occupied, creature "Fire" with info "bought"
		// reuses the slot named "Fire:bought" after clearing it.
		Transform suitableLocation = locations.FirstOrDefault(l => l.childCount == 0);
		if (suitableLocation != null)
		{
			return suitableLocation;
		}
		suitableLocation = locations.FirstOrDefault(l => l.name == suitableLocationName);
		if (suitableLocation != null)
		{
			CleanLocation(suitableLocation);
			return suitableLocation;
		}
		LogLocationNotFoundError(creature, info, locations);
		return null;
	}

	private void LogLocationNotFoundError(Creature creature, string info, List<Transform> locations)
	{
		// Lists each slot with its children and their component type names for the error log.
		var sb = new StringBuilder();
		sb.AppendLine("Locations:");
		int locationNum = 1;
		foreach (var location in locations)
		{
			sb.AppendLine(location.name + " " + (locationNum++));
			sb.AppendLine("{");
			foreach (Transform child in location)
			{
				sb.AppendFormat("\t{0}\n", child.name);
				foreach (var component in child.GetComponents<Component>())
				{
					sb.AppendFormat("\t\t{0}\n", component.GetType().Name);
				}
			}
			sb.AppendLine("}");
		}
		DebugLogs.D.LogError("View", string.Format("Can't find empty location in '{0}' to place dragon '{1}' with info '{2}' into {3}", GameInstance, creature, info, sb));
	}

	private static void CleanLocation(Transform suitableLocation)
	{
		var children = suitableLocation.Cast<Transform>().Select(p => p.gameObject).ToList();
		if (children.Count > 0)
		{
			DebugLogs.D.LogWarning("View", string.Format("Cleaning up {0} location\n{1}", suitableLocation.name, "{\n" + string.Join("\n", children.Select(p => p.name).ToArray()) + "\n}"));
		}
		// Object.Destroy takes effect at the end of the frame, so the children remain until then.
		children.ForEach(child => Object.Destroy(child));
	}

	private static string GetLocationName(Creature creature, string info)
	{
		return creature.name + ":" + info;
	}
}
