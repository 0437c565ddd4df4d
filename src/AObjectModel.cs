/*
 * Base model for a map object built from a server record. The constructor parses the item id and
 * state from the hash and subscribes to the context dispatcher at ContextPath plus the item id;
 * Destroy removes that subscription. Updates to the state field re-run the state parse. The parse
 * recomputes the start and expiry times and raises a time-changed event, plus a state-changed
 * event when the id differs. The expiry drives the tick command, the remaining time, the speed-up
 * cost and the processing checks, all measured against the shared time provider's clock.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// What every object model of the map shares (buildings, dragons, crops, islands): the server's record
/// {item_id, type_id, state{state_id, start_time, duration}} under ContextPath + item_id, kept up to date
/// through the context dispatcher (it hands the whole path: map.&lt;kind&gt;.N[.field...]).
/// </summary>
public abstract class AObjectModel : AContextEventHandler, IObjectModel
{
    protected readonly ObjectDefinition mDefinitionBase;
    protected AJSValue mHash;
    private readonly IContextEventDispatcher mEvents;
    /// <summary>
    /// A negative value means no override, so ViewStateId follows StateId until SetViewStateId sets
    /// it.
    /// </summary>
    private int mViewStateId = -1;

    protected AObjectModel(ObjectDefinition definition, IServiceContainer container, IContextEventDispatcher events, AJSValue hash) : base(container)
    {
        mDefinitionBase = definition;
        // A dispatcher passed in explicitly wins. Otherwise the container's dispatcher is used if
        // one is registered; with neither, the model never subscribes to updates.
        mEvents = events ?? (container != null && container.IsRegistred<IContextEventDispatcher>() ? container.Use<IContextEventDispatcher>() : null);
        // Without a hash, nothing is parsed and no subscription is made.
        if (hash == null)
            return;
        Parse(hash);
        if (mEvents != null)
            mEvents.AddHandler(ContextPath + ItemId, this, true);
    }

    public event Action<ObjectModelEvent> OnViewStateIdChanged;
    public event Action<ObjectModelStateChangedEvent> OnStateIdChanged;
    public event Action<ITickable> OnTimeChanged;

    public int ItemId { get; private set; }
    public string TypeId { get { return mDefinitionBase.TypeId; } }
    public virtual Type DefType { get { return mDefinitionBase.GetType(); } }
    public int StateId { get; private set; }
    public long StateStartDate { get; private set; }
    public long StateExpiresDate { get; private set; }
    public ObjectDefinition DefinitionBase { get { return mDefinitionBase; } }
    public virtual string Name { get { return mDefinitionBase.Name; } }
    public int ViewStateId { get { return mViewStateId < 0 ? StateId : mViewStateId; } }
    public TimeSpan TimeToNextState
    {
        // Milliseconds until expiry, clamped at zero; an unset expiry (0) gives zero. For example,
        // an expiry of 10,000 at Now 4,000 gives 6 seconds.
        get { return StateExpiresDate == 0 ? TimeSpan.Zero : TimeSpan.FromMilliseconds(Math.Max(0, StateExpiresDate - Now)); }
    }
    public TimeSpan WaitTime { get { return TimeToNextState; } }
    public int Cost { get { return BuyNextStateCost; } }
    /// <summary>One real-balance unit an hour begun: 90 minutes cost 2.</summary>
    public int BuyNextStateCost { get { return (int)Math.Ceiling(TimeToNextState.TotalHours); } }
    public virtual string BlockedMessage { get { return "not_sellable"; } }
    public virtual bool IsBlocked { get { return false; } }
    public virtual bool IsVisible { get { return true; } }

    public string CommandName { get { return "tick_map_item"; } }
    public Dictionary<string, object> CommandParams { get { return new Dictionary<string, object> { { "item_id", ItemId } }; } }
    public long ExpiresDate { get { return StateExpiresDate; } }
    /// <summary>
    /// True whenever an expiry is set, even one already in the past, whereas IsProcessing also
    /// requires the expiry to be later than Now.
    /// </summary>
    public bool IsTicking { get { return StateExpiresDate > 0; } }
    public bool IsBatchRequiredOnTick { get { return false; } }

    protected abstract string ContextPath { get; }

    protected static long Now { get { return (long)TimeProvider.Instance.GetTime(); } }

    public virtual void Parse(AJSValue hash)
    {
        mHash = hash;
        ItemId = hash["item_id"].AsInt;
        ParseState(hash.HasProperty("state") ? hash["state"] : null);
    }

    protected static void ReadTimes(AJSValue state, out long start, out long expires)
    {
        start = state.HasProperty("start_time") ? (long)state["start_time"].AsNumber : 0;
        // The expiry is start plus duration and is only set when duration is present. Start 1000
        // with duration 500 gives 1500; no duration gives 0, which means the object is not
        // ticking.
        expires = state.HasProperty("duration") ? start + (long)state["duration"].AsNumber : 0;
    }

    protected static bool Has(AJSValue hash, string key)
    {
        return hash != null && hash.HasProperty(key) && !hash[key].IsNull;
    }

    private void ParseState(AJSValue state)
    {
        int previous = StateId;
        // A missing or null state clears both dates but leaves StateId unchanged, so no
        // state-changed event follows.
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
        // The time-changed event fires on every parse, even when the times are unchanged.
        if (OnTimeChanged != null)
            OnTimeChanged(this);
        // The comparison uses the id from before this parse, so the event carries the old id.
        if (previous != StateId && OnStateIdChanged != null)
            OnStateIdChanged(new ObjectModelStateChangedEvent(this, previous));
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        // Only paths of exactly four parts whose last part is state are handled, such as
        // map.<kind>.N.state. Deeper paths into the state's own fields and null values are
        // ignored.
        if (splitPropertyName.Length == 4 && splitPropertyName[3] == "state" && propertyValue != null)
            ParseState(propertyValue);
    }

    public T GetDefinition<T>() where T : ObjectDefinition
    {
        return mDefinitionBase as T;
    }

    public virtual void Destroy()
    {
        if (mEvents != null)
            mEvents.RemoveHandler(ContextPath + ItemId, this);
    }

    public bool CanSpeedUpState()
    {
        // StateId indexes the definition's state list. A missing list or an id past its end counts
        // as having no state definition, and that still allows a speed-up.
        StateDefinition state = mDefinitionBase.States != null && StateId < mDefinitionBase.States.Count ? mDefinitionBase.States[StateId] : null;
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
}
