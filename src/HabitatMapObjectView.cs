/*
 * Map view for a habitat that keeps its dragon creatures in place when the habitat's game object
 * is replaced. SetGameInstance depends on call order: it records each dragon's position as a
 * fraction of the old habitat's size, switches the instance, reads Habitat from the new object,
 * then rescales the positions into it. The view also opens the habitat screen on demand, and after
 * a quest it may open a dragon screen at once or when that dragon's game object appears. It shows
 * a money effect on friend maps. On the player's own map, clicks on habitats in state 3 can start
 * the starter-pack and claw events.
 */
using System;
using System.Collections.Generic;
using GameData.Definitions.EventManager;
using UnityEngine;
using DorraLin.DragonLands.EventManager.Models;
using DorraLin.DragonLands.StarterPack.SharedLogic;

public class HabitatMapObjectView : DragonLocationView<HabitatMapObjectModel>
{
    /// <summary>
    /// The "Dragons" child carried from the old instance to the new one; SetDragons sets it back to
    /// null.
    /// </summary>
    private GameObject _tempDragons;
    /// <summary>
    /// Maps each creature to its position normalized to the habitat rectangle.
    /// </summary>
    private Dictionary<Creature, Vector2> _relativePos = new Dictionary<Creature, Vector2>();
    private bool _canHelpFriend;
    /// <summary>
    /// Static, so qualifying clicks on any habitat count toward the starter-pack threshold; nothing
    /// here resets it.
    /// </summary>
    private static int _clickCount;

    public HabitatMapObjectView(HabitatMapObjectModel model, IServiceContainer container)
        : base(model, container)
    {
    }
    public Habitat Habitat { get; private set; }

    /// <summary>
    /// Runs GetScripts on the old object first so Habitat still describes the old habitat while
    /// dragons are extracted, then runs it again for the new object before they are placed.
    /// </summary>
    protected override void SetGameInstance(GameObject gameObject)
    {
        GetScripts(_gameObject);
        ExtractDragons();
        _tempGameObject = _gameObject;
        _gameObject = gameObject;
        GetScripts(_gameObject);
        SetDragons();
    }

    public override void ShowScreen()
    {
        // On the local map the screen is not opened in states 1 and 4; on other maps only
        // initialization is required.
        if (SocialManager.Instance.MapState == MapSocialState.LOCAL_MAP)
        {
            if (!Initialized || Model.StateId == 1 || Model.StateId == 4)
            {
                return;
            }
        }
        else if (!Initialized)
        {
            return;
        }

        ScreenHabitatMediator mediator = GuiManager.I.ShowScreen<ScreenHabitatMediator>();
        mediator.Init(this);

        // The quest hint is a one-shot flag and is cleared after use.
        if (Model.NeedQuestHint)
        {
            OnShowFromQuest();
            Model.NeedQuestHint = false;
        }
    }

    private void OnShowFromQuest()
    {
        Dictionary<string, object> serviceParams = Model.QuestServiceParams;
        object dragonId;
        // The "dragonId" parameter is required, and the unboxing cast below needs it stored as an
        // int.
        if (!serviceParams.TryGetValue("dragonId", out dragonId))
        {
            throw new Exception("No breedId for BreedCaveDragonType");
        }

        int dragonIdInt = (int)dragonId;
        // A dragon that is not in this habitat is ignored.
        if (!Model.DragonsId.Contains(dragonIdInt))
        {
            return;
        }
        
        var dragon = Use<IMapView>().GetView(dragonIdInt) as DragonObjectView;
        if (dragon == null)
        {
            throw new Exception("Habitat error: dragon view is null viewId " + dragonIdInt);
        }

        if (dragon.GameInstance != null)
        {
            GuiManager.I.ShowScreen<ScreenDragonMediator>().Init(dragonIdInt);
        }
        else
        {
            // The dragon has no game object yet, so the screen opens later from the handler, which
            // unsubscribes itself after its first call.
            dragon.OnSetGameView += DragonOnSetViewShowDragonDialog;
        }
    }

    private void DragonOnSetViewShowDragonDialog(IObjectView view)
    {
        GuiManager.I.ShowScreen<ScreenDragonMediator>().Init(view.ViewId);

        ((DragonObjectView)view).OnSetGameView -= DragonOnSetViewShowDragonDialog;
    }

    public bool CanHelpFriend
    {
        get { return _canHelpFriend; }
        // Setting true adds the effect; setting false does not remove it, which HelpFriend does.
        set
        {
            _canHelpFriend = value;
            if (_canHelpFriend) AddFriendEffect();
        }
    }

    public bool HasFriendEffect
    {
        get { return _viewEffects.ContainsKey("FriendMoneyEffect"); }
    }

    protected override void CreateGameViewEffects()
    {
        // On a friend map, a habitat with no dragons gets no friend effect, and a null model
        // throws.
        if (SocialManager.Instance.MapState == MapSocialState.FRIEND_MAP)
        {
            HabitatMapObjectModel model = Model;
            if (model == null)
            {
                throw new Exception("CreateGameViewEffects: HabitatModel is null");
            }
            if (model.DragonsId == null || model.DragonsId.Count == 0)
            {
                return;
            }
            if (CanHelpFriend) AddFriendEffect();
        }

        base.CreateGameViewEffects();
    }

    protected void AddFriendEffect()
    {
        // Deferred until the game object exists; the key check prevents a second effect.
        WhenInstantiated(() =>
        {
                    if (!_viewEffects.ContainsKey("FriendMoneyEffect"))
                    {
                        GameObject go = CreateEffect("FriendMoneyEffect");
                        _viewEffects.Add("FriendMoneyEffect", go.GetComponent<ViewStateEffectManager>());
                    }
                }
        );        
    }

    protected void RemoveFriendEffect()
    {
        if(_viewEffects.ContainsKey("FriendMoneyEffect"))
        {
            UnityEngine.Object.Destroy(_viewEffects["FriendMoneyEffect"].gameObject);
            _viewEffects.Remove("FriendMoneyEffect");
            
        }
    }

    public void HelpFriend()
    {
        CanHelpFriend = false;
        RemoveFriendEffect();
    }

    private void ExtractDragons()
    {
        if (GameInstance == null)
        {
            return;
        }
        if (GameInstance.transform.Find("Dragons") != null)
        {
            _tempDragons = GameInstance.transform.Find("Dragons").gameObject;
        }

        // Rebuilt on each extraction so creatures from an earlier swap are not carried over.
        _relativePos = new Dictionary<Creature, Vector2>();
        if (_tempDragons != null)
        {
            int count = _tempDragons.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Creature creature = _tempDragons.transform.GetChild(i).GetComponent<Creature>();
                if (creature != null)
                {
                    Transform tDragon = creature.transform;

                    // Example: mSize.x = -5 and width = 10 with localPosition.x = 0 gives 0.5;
                    // SetDragons then turns 0.5 into -10 + 0.5 * 20 = 0 for a new habitat with x =
                    // -10 and width 20.
                    _relativePos.Add(creature, new Vector2(
                		(tDragon.localPosition.x - Habitat.mSize.x) / Habitat.mSize.width,
                		(tDragon.localPosition.z - Habitat.mSize.y) / Habitat.mSize.height));

                    creature.ShouldSaveAnimation(true);
                }
            }
        }
    }

    private void SetDragons()
    {
        if (GameInstance == null)
        {
            return;
        }
        if (_tempDragons != null)
        {
            // Reparented under the new instance at its origin. Each creature's x and z are then
            // rebuilt from the new rectangle while y is kept.
            _tempDragons.transform.parent = GameInstance.transform;
            _tempDragons.transform.localPosition = Vector3.zero;
            foreach (KeyValuePair<Creature, Vector2> it in _relativePos)
            {
                Creature creature = it.Key;
                if (creature != null)
                {
                    Transform t = creature.transform;

                    Vector2 relPos = it.Value;
                    t.localPosition = new Vector3(
                        Habitat.mSize.x + relPos.x * Habitat.mSize.width,
						t.localPosition.y,
                  		Habitat.mSize.y + relPos.y * Habitat.mSize.height);

                	DragonLocationTools.SetDragonRelative(Habitat, creature);
                }
            }
        }
        // Cleared so the next swap does not reuse this object.
        _tempDragons = null;

        // Places every active dragon whose view exists and is initialized.
        Model.ActiveDragons.ForEach(a =>
        {
            if (Use<IMapView>().HasView(a.ItemId))
            {
                var dragonView = Use<IMapView>().GetView(a.ItemId) as DragonObjectView;
                if (dragonView != null && dragonView.Initialized)
                {
                    SetDragon(dragonView);
                }
            }
        });
    }

    public override void SetDragon(DragonObjectView dragon)
    {
        WhenInstantiated(() => DragonLocationTools.SetDragon(Habitat, dragon));
    }

    protected override void GetScripts(GameObject obj)
    {
        base.GetScripts(obj);
        if (obj == null)
        {
            return;
        }
        // A null object leaves the previous Habitat reference unchanged.
        Habitat = obj.GetComponentInChildren<Habitat>();
    }

    protected override void ClickHandler(GameInput.InputEvent _event)
    {
        var habitatMapObjectModel = Model;
        bool isMyMap = SocialManager.Instance.MapState == MapSocialState.LOCAL_MAP;
        // Only habitats in state 3 on the player's own map count clicks, and both event checks may
        // fire on the same click.
        if (habitatMapObjectModel.StateId == 3 && isMyMap)
        {
            _clickCount++;
            if (CheckStarterPack())
            {
                CreateStarterPack();
            }

            CheckClaw();
        }

        base.ClickHandler(_event);
    }

    private bool CheckStarterPack()
    {
        var starterPackEvent = Use<IActiveEventsHolder>().GetCanStartEvent(GameData.Definitions.EventManager.EventTypes.starter_pack);
        if (starterPackEvent == null)
        {
            return false;
        }

        // Example: with ClicksToStart = 5, the starter pack starts on the fifth qualifying click
        // and on every click after it while the event can still start.
        return _clickCount >= Use<IDataCenter>().Definitions.StarterPack.ClicksToStart;
    }

    private void CreateStarterPack()
    {
        CreateEventEffect("StarterPack", "claw");
        Use<IEventManagerSharedLogicCommands>().StartEvent(new EventArguments(GameData.Definitions.EventManager.EventTypes.starter_pack));
        Use<IMarketInitializer>().Clear();
    }

    private void CheckClaw()
    {
        var clawEvent = Use<IActiveEventsHolder>().GetCanStartEvent(GameData.Definitions.EventManager.EventTypes.claw);
        if (clawEvent == null)
        {
            return;
        }

        var preference = PlayerPreferences.GetClawPreference(Use<ISocialUser>());
        // The stored claw preference decides on each click whether the claw event starts.
        if (preference.Click(Use<IDataCenter>().Definitions))
        {
            Use<IEventManagerSharedLogicCommands>().StartEvent(new EventArguments(GameData.Definitions.EventManager.EventTypes.claw));
            CreateEventEffect("FX_Kogot", "claw");
        }
    }

    private void CreateEventEffect(string effect, string sound)
    {
        CreateEffect(effect);
        FxSoundManager.Instance.SoundManager.Play(sound);

        // Projects the camera's forward vector onto the horizontal plane; the angle between the
        // two is the camera pitch.
        var cameraProvider = Use<IGameCamera>();
        Vector3 viewAtCameraSplitY = cameraProvider.Camera.transform.forward;
        viewAtCameraSplitY.y = 0f;
        float angle = Vector3.Angle(cameraProvider.Camera.transform.forward, viewAtCameraSplitY);
        viewAtCameraSplitY.Normalize();

        // Example: with a 30° pitch and an effect point at height 1, tan ≈ 0.577, so the target is
        // shifted (1 + 2) / 0.577 ≈ 5.2 units along the horizontal view direction before MoveTo
        // runs over 2 seconds.
        var tan = (float)Math.Tan(angle * Math.PI / 180);
        cameraProvider.MoveTo(EffectPoint.transform.position + viewAtCameraSplitY * (EffectPoint.transform.position.y + 2) / tan, 2f);
    }
}
