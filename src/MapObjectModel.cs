using System;
using System.Collections.Generic;
using Common.Models;
using UnityEngine;

/// <summary>
/// A building on the map, mirroring the server's map.items.N record: {item_id, type_id, coords{x,y},
/// rotation, state{state_id, start_time, duration}, upgrade{start_time, duration}}. Later changes under
/// map.items.N come through HandleContextEvent (the dispatcher hands the whole path).
/// </summary>
public class MapObjectModel : AContextEventHandler, IMapObjectModel, IMovableObject
{
    protected readonly MapObjectDefinition mDefinition;
    protected AJSValue mHash;
    private int mViewStateId = -1;
    private int mRotation;
    private Vector3 mPosition;

    public MapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(container)
    {
        mDefinition = definition;
        Parse(hash);
        if (container != null && container.IsRegistred<IContextEventDispatcher>())
            container.Use<IContextEventDispatcher>().AddHandler(ContextPath + ItemId, this, true);
    }

    public event Action<ObjectModelEvent> OnViewStateIdChanged;
    public event Action<ObjectModelStateChangedEvent> OnStateIdChanged;
    public event Action<MapObjectModelEvent> OnRotationChanged;
    public event Action<MapObjectModelEvent> OnCoordsChanged;
    public event Action<MapObjectModelEvent> OnUpgradeStarted;
    public event Action<MapObjectModelEvent> OnUpgradeComplete;
    public event Action<ITickable> OnTimeChanged;

    public int ItemId { get; private set; }
    public string TypeId { get { return mDefinition.TypeId; } }
    public virtual Type DefType { get { return mDefinition.GetType(); } }
    public int StateId { get; private set; }
    public long StateStartDate { get; private set; }
    public long StateExpiresDate { get; private set; }
    public long UpgradeStartDate { get; private set; }
    public long UpgradeExpiresDate { get; private set; }
    public MapObjectDefinition Definition { get { return mDefinition; } }
    public ObjectDefinition DefinitionBase { get { return mDefinition; } }
    public string Name { get { return mDefinition.Name; } }
    public Vector3 Position { get { return mPosition; } }
    public int Rotation
    {
        get { return mRotation; }
        set { mRotation = value; Raise(OnRotationChanged); }
    }
    public MapRect GridBounds
    {
        get
        {
            int w = mDefinition.Width.GetValueOrDefault(), h = mDefinition.Height.GetValueOrDefault();
            return mRotation % 2 == 1 ? new MapRect((int)mPosition.x, (int)mPosition.z, h, w) : new MapRect((int)mPosition.x, (int)mPosition.z, w, h);
        }
    }
    public int ViewStateId { get { return mViewStateId < 0 ? StateId : mViewStateId; } }
    public TimeSpan TimeToNextState
    {
        get { return StateExpiresDate == 0 ? TimeSpan.Zero : TimeSpan.FromSeconds(Math.Max(0, StateExpiresDate - Now)); }
    }
    public TimeSpan WaitTime { get { return TimeToNextState; } }
    public int Cost { get { return BuyNextStateCost; } }
    /// <summary>One real-balance unit an hour begun: 90 minutes cost 2.</summary>
    public int BuyNextStateCost { get { return (int)Math.Ceiling(TimeToNextState.TotalHours); } }
    public virtual string BlockedMessage { get { return null; } }
    public virtual bool IsBlocked { get { return false; } }
    public virtual bool IsVisible { get { return true; } }
    public virtual bool HasOnClickAction { get { return false; } }
    public bool NeedQuestHint { get; set; }
    public QuestHintCases QuestHintCases { get; set; }
    public virtual int? ItemToSelectId { get { return ItemId; } }
    public Dictionary<string, object> QuestServiceParams { get { return new Dictionary<string, object> { { "item_id", ItemId } }; } }
    public IQuestHintPool QuestHintPool { get { return Container.IsRegistred<IQuestHintPool>() ? Container.Use<IQuestHintPool>() : null; } }

    public string CommandName { get { return "tick_map_item"; } }
    public Dictionary<string, object> CommandParams { get { return new Dictionary<string, object> { { "item_id", ItemId } }; } }
    public long ExpiresDate { get { return StateExpiresDate; } }
    public bool IsTicking { get { return StateExpiresDate > 0; } }
    public bool IsBatchRequiredOnTick { get { return false; } }

    protected virtual string ContextPath { get { return "map.items."; } }

    protected static long Now { get { return (long)TimeProvider.Instance.GetTime(); } }

    public virtual void Parse(AJSValue hash)
    {
        mHash = hash;
        ItemId = hash["item_id"].AsInt;
        if (hash.HasProperty("coords") && !hash["coords"].IsNull)
            mPosition = new Vector3(hash["coords"]["x"].AsInt, 0, hash["coords"]["y"].AsInt);
        if (hash.HasProperty("rotation") && !hash["rotation"].IsNull)
            mRotation = hash["rotation"].AsInt;
        ParseState(hash.HasProperty("state") ? hash["state"] : null);
        if (hash.HasProperty("upgrade") && !hash["upgrade"].IsNull)
        {
            long start, expires;
            ReadTimes(hash["upgrade"], out start, out expires);
            UpgradeStartDate = start;
            UpgradeExpiresDate = expires;
        }
    }

    private void ReadTimes(AJSValue state, out long start, out long expires)
    {
        start = state.HasProperty("start_time") ? (long)state["start_time"].AsNumber : 0;
        expires = state.HasProperty("duration") ? start + (long)state["duration"].AsNumber : 0;
    }

    private void ParseState(AJSValue state)
    {
        int previous = StateId;
        if (state == null || state.IsNull)
        {
            StateStartDate = StateExpiresDate = 0;
        }
        else
        {
            long start, expires;
            ReadTimes(state, out start, out expires);
            StateStartDate = start;
            StateExpiresDate = expires;
            StateId = state.HasProperty("state_id") ? state["state_id"].AsInt : 0;
        }
        if (OnTimeChanged != null)
            OnTimeChanged(this);
        if (previous != StateId && OnStateIdChanged != null)
            OnStateIdChanged(new ObjectModelStateChangedEvent(this, previous));
    }

    /// <summary>
    /// splitPropertyName is the whole path: map.items.N[.field...]; the record under map.items.N is
    /// re-read from the changed part.
    /// </summary>
    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        if (splitPropertyName.Length < 4 || propertyValue == null)
            return;
        switch (splitPropertyName[3])
        {
            case "coords":
                if (splitPropertyName.Length == 4 && !propertyValue.IsNull)
                {
                    mPosition = new Vector3(propertyValue["x"].AsInt, 0, propertyValue["y"].AsInt);
                    Raise(OnCoordsChanged);
                }
                break;
            case "rotation":
                Rotation = propertyValue.IsNull ? 0 : propertyValue.AsInt;
                break;
            case "state":
                if (splitPropertyName.Length == 4)
                    ParseState(propertyValue);
                break;
            case "upgrade":
                if (splitPropertyName.Length != 4)
                    break;
                if (propertyValue.IsNull)
                {
                    UpgradeStartDate = UpgradeExpiresDate = 0;
                    Raise(OnUpgradeComplete);
                }
                else
                {
                    long start, expires;
                    ReadTimes(propertyValue, out start, out expires);
                    UpgradeStartDate = start;
                    UpgradeExpiresDate = expires;
                    Raise(OnUpgradeStarted);
                }
                break;
        }
    }

    protected void Raise(Action<MapObjectModelEvent> handler)
    {
        if (handler != null)
            handler(new MapObjectModelEvent(this));
    }

    public T GetDefinition<T>() where T : ObjectDefinition
    {
        return mDefinition as T;
    }

    public virtual void Destroy()
    {
        if (Container != null && Container.IsRegistred<IContextEventDispatcher>())
            Container.Use<IContextEventDispatcher>().RemoveHandler(ContextPath + ItemId, this);
    }

    public bool CanSpeedUpState()
    {
        StateDefinition state = mDefinition.States != null && StateId < mDefinition.States.Count ? mDefinition.States[StateId] : null;
        return IsProcessing() && (state == null || !state.CantSpeedUp);
    }

    public bool IsProcessing()
    {
        return StateExpiresDate > Now;
    }

    public void SetViewStateId(int i)
    {
        mViewStateId = i;
        if (OnViewStateIdChanged != null)
            OnViewStateIdChanged(new ObjectModelEvent(this));
    }

    public bool IsAvailable()
    {
        return !IsBlocked;
    }

    public Dictionary<string, object> GetClickParams(IGameObjectsPool model)
    {
        return new Dictionary<string, object> { { "item_id", ItemId } };
    }

    public GameCurrency CalculateSpeedUpCost()
    {
        return GameCurrency.FromRealBalance(UpgradeExpiresDate > Now ? (long)Math.Ceiling((UpgradeExpiresDate - Now) / 3600.0) : BuyNextStateCost);
    }

    public bool IsInUpgradableState()
    {
        return mDefinition.UpgradeTypeDef != null && !IsUpgrading() && !IsProcessing();
    }

    public bool IsUpgrading()
    {
        return UpgradeExpiresDate > Now;
    }

    public virtual bool CanTransferTo(string archipelagoId)
    {
        return GetFoundFreeSpace(archipelagoId) != null;
    }

    public MapRect GetFoundFreeSpace(string archipelagoId)
    {
        MapRect size = GridBounds;
        object rect = global::haxe.root.globals.context.map.findFreeSpaceForRect(archipelagoId, size.Width, size.Height);
        if (rect == null)
            return null;
        return new MapRect(Field(rect, "x"), Field(rect, "y"), Field(rect, "w"), Field(rect, "h"));
    }

    private static int Field(object o, string name)
    {
        return global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(o, name));
    }
}
