// TickController: once a second while its scheduler runs, it sends each
// map object's tick command when its state time has run out, and tells observers when a watched
// time-ranged definition (event, pack) becomes active or inactive.
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GameData.Definitions;

public class TickController : ServiceBase, ITickController
{
    private readonly ISharedController mActions;
    private readonly MapModel mMap;
    private readonly GameObjectsModel mObjects;
    /// <summary>
    /// Holds the activity each watched item had at the last check; Tick compares against it so that
    /// observers hear only about changes.
    /// </summary>
    private readonly Dictionary<ITimeRanged, bool> mTimeRanged = new Dictionary<ITimeRanged, bool>();
    private readonly List<ITickable> mTickables = new List<ITickable>();
    /// <summary>
    /// Tickables whose command has already gone out for the current expiry, which keeps Tick from
    /// sending it again every second.
    /// </summary>
    private readonly HashSet<ITickable> mSent = new HashSet<ITickable>();
    private Timer mTimer;

    /// <summary>
    /// The controller and player arguments are not stored; only actions, map and objects are used.
    /// </summary>
    public TickController(ISharedController actions, MapModel map, GameObjectsModel objects, ISharedController controller, IPlayerModel player)
    {
        mActions = actions;
        mMap = map;
        mObjects = objects;
    }

    public void Init()
    {
        RestoreModelListeners();
    }

    /// <summary>Watches every object (map objects, dragons, crops, islands) held now and each one created later.</summary>
    public void RestoreModelListeners()
    {
        // Removing each handler before adding it keeps exactly one subscription, however often
        // this method is called.
        mMap.OnObjectCreated -= ObjectsChanged;
        mMap.OnObjectCreated += ObjectsChanged;
        mObjects.OnObjectCreated -= ObjectsChanged;
        mObjects.OnObjectCreated += ObjectsChanged;
        // Picks up the objects that already exist, which no creation event will ever report.
        ObjectsChanged(null);
    }

    private void ObjectsChanged(GameModelEvent e)
    {
        // Walks all current objects on every creation event; RegisterTickable skips those it
        // already holds, so repeated calls add nothing. From mObjects, only items implementing
        // ITickable are taken.
        foreach (ITickable tickable in mObjects.Items.OfType<ITickable>().Concat(mMap.GetObjects<MapObjectModel>()))
            RegisterTickable(tickable);
    }

    public void RegisterTimeRanged(params ITimeRanged[] timeRanged)
    {
        foreach (ITimeRanged item in timeRanged)
            mTimeRanged[item] = item.IsActive(TimeProvider.Instance.GetTime());
    }

    public void UnregisterTimeRanged(params ITimeRanged[] timeRanged)
    {
        foreach (ITimeRanged item in timeRanged)
            mTimeRanged.Remove(item);
    }

    public void NotifyStateChanged(ITimeRanged timeRanged)
    {
        // Sends the item to the listeners registered for ITimeRangedEventListener; Tick calls this
        // only when an item's activity flips.
        NotificationCenter.DefaultCenter.PostNotification(timeRanged, typeof(ITimeRangedEventListener), null);
    }

    public void RegisterTickable(ITickable tickable)
    {
        // Duplicates are rejected, so each tickable is subscribed to OnTimeChanged only once.
        if (!mTickables.Contains(tickable))
        {
            mTickables.Add(tickable);
            tickable.OnTimeChanged += TimeChanged;
        }
    }

    public void UnregisterTickable(ITickable tickable)
    {
        // The sent flag is dropped too, so a tickable that is registered again can send its
        // command anew.
        tickable.OnTimeChanged -= TimeChanged;
        mTickables.Remove(tickable);
        mSent.Remove(tickable);
    }

    // A new state time allows one more tick command.
    private void TimeChanged(ITickable tickable)
    {
        mSent.Remove(tickable);
    }

    public void StartScheduler()
    {
        // Calling this again while a timer exists does nothing.
        if (mTimer != null)
            return;
        mTimer = Timer.Create<DummyTimer>();
        mTimer.OnTimeIsUp += Tick;
        mTimer.SetTime(1f, 0f);
    }

    public void StopScheduler()
    {
        if (mTimer == null)
            return;
        mTimer.OnTimeIsUp -= Tick;
        mTimer.Stop();
        mTimer = null;
    }

    public void Reset()
    {
        // Stops the scheduler, drops every tickable and watched item, and detaches from the
        // models' creation events; Init or RestoreModelListeners must run before watching resumes.
        StopScheduler();
        // Iterates over a copy because UnregisterTickable removes from mTickables.
        foreach (ITickable tickable in mTickables.ToList())
            UnregisterTickable(tickable);
        mTimeRanged.Clear();
        mMap.OnObjectCreated -= ObjectsChanged;
        mObjects.OnObjectCreated -= ObjectsChanged;
    }

    private void Tick(Timer timer)
    {
        double now = TimeProvider.Instance.GetTime();
        // Iterates over a copy because OnAction may register or unregister tickables.
        foreach (ITickable tickable in mTickables.ToList())
        {
            // mSent.Add returns false once a command has been sent, so each expiry sends only
            // once. With ExpiresDate 1000 and now 1500, the first tick sends and marks the
            // tickable, and later ticks skip it until OnTimeChanged clears the mark.
            if (tickable.IsTicking && tickable.ExpiresDate <= now && mSent.Add(tickable))
                mActions.OnAction(tickable.CommandName, tickable.CommandParams);
        }
        // The keys are copied because the loop writes mTimeRanged[item].
        foreach (ITimeRanged item in mTimeRanged.Keys.ToList())
        {
            bool active = item.IsActive(now);
            if (active == mTimeRanged[item])
                continue;
            mTimeRanged[item] = active;
            NotifyStateChanged(item);
        }
    }
}
