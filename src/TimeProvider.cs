// Clock: milliseconds since 1970 (UTC), shifted to the server's time once
// SyncTime has been given it.
using System;

public class TimeProvider : ServiceBase, ITimeProvider
{
    /// <summary>
    /// Holds the first instance that was constructed, or the one the getter creates on demand.
    /// </summary>
    private static TimeProvider _instance;
    private double _offset;

    public static TimeProvider Instance
    {
        get { return _instance ?? (_instance = new TimeProvider()); }
    }

    public TimeProvider()
    {
        // A TimeProvider constructed later does not replace Instance, and its offset is kept apart
        // from the shared one.
        if (_instance == null)
            _instance = this;
    }

    /// <summary>
    /// False until SyncTime has been called on this instance.
    /// </summary>
    public bool IsValidTime { get; private set; }

    public double GetTime()
    {
        return LocalTime() + _offset;
    }

    public void SyncTime(double serverTimeNow)
    {
        // If the server reports 1,000,500 while the local clock reads 1,000,000, the offset is
        // 500, and GetTime returns local time plus 500 from then on.
        _offset = serverTimeNow - LocalTime();
        IsValidTime = true;
    }

    private static double LocalTime()
    {
        return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }
}
