// GUI framework: hands out EventMaps and unmaps every live one on Uninit.
using System;
using System.Collections.Generic;

public class EventMapManager
{
    private static readonly EventMapManager _instance = new EventMapManager();
    /// <summary>
    /// Weak references, so being tracked here does not keep a map alive.
    /// </summary>
    private readonly List<WeakReference<EventMap>> _maps = new List<WeakReference<EventMap>>();

    public static EventMapManager Instance
    {
        get { return _instance; }
    }

    public EventMap CreateEventMap()
    {
        var map = new EventMap();
        lock (_maps)
        {
            // Drops collected maps before adding the new one, so dead entries do not pile up.
            _maps.RemoveAll(r => { EventMap m; return !r.TryGetTarget(out m); });
            _maps.Add(new WeakReference<EventMap>(map));
        }
        return map;
    }

    public void Init()
    {
        // Forgets all maps without unmapping them.
        lock (_maps)
            _maps.Clear();
    }

    public void Uninit()
    {
        WeakReference<EventMap>[] maps;
        lock (_maps)
        {
            // The list is copied and cleared under the lock, and UnmapAll runs outside it.
            maps = _maps.ToArray();
            _maps.Clear();
        }
        foreach (var r in maps)
        {
            EventMap map;
            // Maps that were already collected are skipped.
            if (r.TryGetTarget(out map))
                map.UnmapAll();
        }
    }
}
