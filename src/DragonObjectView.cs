/*
 * Renders a dragon map object and keeps its Creature component in step with the model.
 * Feed-counter changes set the growth scale from the level, and a positive evolution counter
 * evolves the creature once. An activity change rebuilds the whole view. After init the view hands
 * itself to a location view: the activity location when an activity is set, otherwise its home
 * location. States 0 and 1 turn on the nursery's growth or egg effect. Prefab IDs gain the "Grown"
 * suffix above level 3 when that asset exists. Subscriptions made in the constructor are removed
 * in Destroy.
 */
using System;
using UnityEngine;
using GameData.Models;

/// <summary>
/// View for DragonMapObject
/// </summary>
public class DragonObjectView : ObjectView<DragonObjectModel>
{
	private const string PREVIEW_SUFFIX = "Preview";
	private const string GROWN_SUFFIX = "Grown";

	/// <summary>
	/// Remembers the last value given to SetTimerVisible so CreateGameViewEffects can reapply it
	/// when effects are rebuilt.
	/// </summary>
	private bool _timerVisible = false;

	public Creature Creature {get; private set;}

	public DragonObjectView(DragonObjectModel model, IServiceContainer container) : base (model, container)
	{
		Model.OnFeedCounterChanged += FeedCounterChangedHandler;
		Model.OnEvolutionCounterChanged += HandleEvolutionCounterChanged;
		Model.OnActivityChanged += OnActivityChanged;
	}

	private void OnActivityChanged(GameModelEvent obj)
	{
		this.Use<IGameObjectsMediator>().RecreateView(Model, false);
	}

	protected override void InitDone()
	{
		base.InitDone();

		// State 0 lights the nursery's growth effect and state 1 its egg effect; other states
		// touch neither.
		if (Model.StateId == 0)
		{
			NurseryMapObjectView view = this.Use<IMapView>().GetView(Model.LocationId) as NurseryMapObjectView;
			if (view != null)
			{
				view.SetGrowthEffect(true);
			}
		}
		else if (Model.StateId == 1)
		{
			NurseryMapObjectView view = this.Use<IMapView>().GetView(Model.LocationId) as NurseryMapObjectView;
			if (view != null)
			{
				view.SetEggEffect(true);
			}
		}

		var view2 = Model.ActivityType == null
			? this.Use<IMapView>().GetView(Model.LocationId) as IDragonLocationView
			: this.Use<IMapView>().GetView(Model.ActivityLocationId) as IDragonLocationView;
		if (view2 != null)
		{
			view2.SetDragon(this);
		}
	}

	public override void Destroy()
	{
		base.Destroy();
		// Unsubscribes the three handlers added in the constructor.
		if (_model != null)
		{
			_model.OnFeedCounterChanged -= FeedCounterChangedHandler;
			_model.OnEvolutionCounterChanged -= HandleEvolutionCounterChanged;
			_model.OnActivityChanged -= OnActivityChanged;
		}
		Creature = null;
	}

	void HandleEvolutionCounterChanged(GameModelEvent source)
	{
		var dragon = _model;
		if (dragon != null)
		{
			// Deferred until the game instance exists; the Evolved check means Evolve runs at most
			// once per creature.
			WhenInstantiated(() =>
			{
				if (Creature != null && dragon.EvolutionCounter > 0 && !Creature.Evolved)
				{
					Creature.Evolve();
				}
			});
		}
	}

	public override void Init(Action<IObjectView> done)
	{
		var model = Model;
		// For states 0 and 1 the callback is handed to base.Init and is also invoked directly once
		// base.Init returns.
		if (model != null && (model.StateId == 0 || model.StateId == 1))
		{
			base.Init (done);
			if (done != null)
			{
				done(this);
			}
		} else
		{
			base.Init (done);
		}
	}

	public override string StatePrefabId
	{
		get 
		{
			var prefabId = base.StatePrefabId;
			var model = _model;
			// Only levels 4 and up use the grown prefab, and only if base ID + "Grown" exists as
			// an asset; e.g. level 5 with base "X" gives "XGrown".
			if (model.Level > 3 && HaveGrownVersion)
			{
				return prefabId + GROWN_SUFFIX;
			}
			return prefabId;
		}
	}

	public bool HaveGrownVersion
	{
		get
		{
			var prefabId = base.StatePrefabId + GROWN_SUFFIX;
			return ResourceStorage.Instance.AssetExists(prefabId);
		}
	}

	public static string GetGrownPrefabName(string prefabId)
	{
		var grownPrefabId = prefabId + GROWN_SUFFIX;
		// Falls back to the plain ID when no grown asset exists.
		return ResourceStorage.Instance.AssetExists (grownPrefabId) ? grownPrefabId : prefabId;
	}

	public void GrownStateChanged()
	{
		// Removes this view from the map and destroys it, which drops its subscriptions. It then
		// builds a new view for the same model through the factory, initialises it with no
		// callback and adds it to the map.
		this.Use<IMapView>().RemoveObjectView(this);
		Destroy();
		var view = this.Use<IMapFactory>().CreateView(Model);
		view.Init(null);
		this.Use<IMapView>().AddObjectView(view);
	}

	protected override void CreatePreview()
	{
		// Returns early so a preview is created only once.
		if (PreviewInstance != null)
		{
			return;
		}

		var model = Model;
		if (model != null && model.IsEgg)
		{
			GameObject prefab = ResourceStorage.Instance.Get<GameObject>("Loading_Egg");
			PreviewInstance = CreateGameViewFromPrefab(prefab);
			if (model.StateId == 0) //it means loading
			{
				var progressBarInstance = CreateEffect("ProgressBarEffect");
				_viewEffects.Add("ProgressBarEffect", progressBarInstance.GetComponent<ViewStateEffectManager>());
				var timer = progressBarInstance.GetComponent<ProgressBarTimer>();
				// Passes elapsed and remaining time: with start 100, now 130 and expiry 160 the
				// timer gets 30 and 30.
				timer.EnableEffect(TimeProvider.Instance.GetTime() - model.StateStartDate, model.StateExpiresDate - TimeProvider.Instance.GetTime());
			}
		}
	}

	protected override void CreateGameViewEffects()
	{
		base.CreateGameViewEffects();
		// Check timer state needed because age changes (not timers) by event mechanism. Timer events should appear only here.
		if (_timerVisible && _model.StateId == 0 && _viewEffects.ContainsKey("ProgressBarEffect"))
		{
			var timer = _viewEffects ["ProgressBarEffect"] as ProgressBarTimer;
			if (timer != null)
			{
				timer.mActiveOnStart = true;
			}
			SetTimerVisible(true);
		}
	}

	protected override void CreateGameView(Action done)
	{
		base.CreateGameView(() =>
        {
			done();

			// Runs after done: the dragon's object is hidden while the current dragon screen shows
			// the habitat this dragon lives in.
			if (GuiManager.I.Screen != null && GuiManager.I.Screen.Current != null)
			{
				var screen = GuiManager.I.Screen.Current as ScreenDragonMediator;
				if(screen != null && Model.LocationId == screen.HabitatView.Model.ItemId && _gameObject != null)
				{
					_gameObject.SetActive(false);
				}
			}
        });
	}

	public override void SetTimerVisible(bool visible)
	{
		_timerVisible = visible;
		base.SetTimerVisible(visible);
	}

	protected void FeedCounterChangedHandler(GameModelEvent _event)
	{
		// Events from other models are ignored.
		if (_model == _event.Model)
		{
			var dragon = _model;
			if (dragon == null)
			{
				return;
			}
			int level = dragon.Level;
			if (Creature != null)
			{
				Creature.Grow = LevelToGrow(level);
			}
		}
	}

	protected override void GetScripts(GameObject obj)
	{
		base.GetScripts(obj);
		if (obj == null)
		{
			return;
		}
		Creature = obj.GetComponentInChildren<Creature>();
		// Replays both handlers so a freshly loaded creature matches the current level and
		// evolution.
		var gameEvent = new GameModelEvent(_model);
		FeedCounterChangedHandler(gameEvent);
		HandleEvolutionCounterChanged(gameEvent);
	}

	public static float LevelToGrow(int level)
	{
		// Level 1 gives 1, level 3 gives 0.5, level 5 and above give 0; levels below 1 clamp to 1.
		return 1f - Mathf.Clamp((level - 1f) / 4f, 0f, 1f);
	}

	public static string GetPreviewId(DragonObjectModel dragon)
	{
		if (dragon == null)
		{
			throw new ArgumentException("_dragon");
		}
		// A grown preview is requested only above level 3.
		return GetPreviewId(dragon.Definition, dragon.Level > 3);
	}

	public static string GetPreviewId(DragonDefinition dragonDef, bool getGrown = true)
	{
		if (dragonDef == null)
		{
			throw new ArgumentException("_dragonDef");
		}
		// Previews always use the last view state's URI plus "Preview", optionally with "Grown" if
		// that asset exists.
		int maxStateIdx = dragonDef.ViewStates.Count - 1;
		var prefabId = dragonDef.ViewStates[maxStateIdx].Uri + PREVIEW_SUFFIX;
		if (getGrown)
		{
			var gprefabId = prefabId + GROWN_SUFFIX;
			if (ResourceStorage.Instance.AssetExists(gprefabId))
			{
				return gprefabId;
			}
		}
		return prefabId;
	}
}
