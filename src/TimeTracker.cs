// Loading-step stopwatch: Start marks a named step, End gives the
// milliseconds since its Start.
using System.Collections.Generic;
using System.Diagnostics;

public class TimeTracker
{
    private static readonly TimeTracker _instance = new TimeTracker();
    private readonly Dictionary<string, Stopwatch> _watches = new Dictionary<string, Stopwatch>();

    public static TimeTracker Instance
    {
        get { return _instance; }
    }

    public void Start(string key)
    {
        _watches[key] = Stopwatch.StartNew();
    }

    /// <summary>Milliseconds since Start(key), or 0 when the step was never started.</summary>
    public long End(string key)
    {
        Stopwatch watch;
        if (!_watches.TryGetValue(key, out watch))
            return 0;
        _watches.Remove(key);
        return watch.ElapsedMilliseconds;
    }
}
