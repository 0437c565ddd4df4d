// Analytics event log: hands each event to the registered senders, which
// write it to the log (nothing leaves the machine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public static partial class UserEventLog
{
    private static readonly List<IUserLogSender> _senders = new List<IUserLogSender>();

    public static DateTime StartupTime { get; private set; }

    public static void SetStartupTime(DateTime time)
    {
        StartupTime = time;
    }

    public static void AddUserLogSender(IUserLogSender sender)
    {
        // Null and duplicate senders are ignored.
        if (sender != null && !_senders.Contains(sender))
            _senders.Add(sender);
    }

    public static void LogEvent(UserEventType type, float? value = null, params object[] args)
    {
        Send(type, null, value, args);
    }

    public static void LogEvent(UserEventType type, string data, float? value, params object[] args)
    {
        Send(type, data, value, args);
    }

    private static void Send(UserEventType type, string data, float? value, object[] args)
    {
        // A null args array counts as empty, null items become empty strings, and other items are
        // formatted with the invariant culture, so 1.5f becomes "1.5".
        string[] parameters = (args ?? new object[0])
            .Select(a => a == null ? string.Empty : Convert.ToString(a, CultureInfo.InvariantCulture)).ToArray();
        // With no data, value 2 and args {3, null}, the line reads "<type> data= value=2
        // params=[3, ]".
        DebugLogs.D.Log("Events", string.Format("{0} data={1} value={2} params=[{3}]", type, data,
            value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : "null", string.Join(", ", parameters)));
        // Iterates over a copy so a sender can register another sender while events are being
        // sent.
        foreach (IUserLogSender sender in _senders.ToList())
            sender.SendUserEvent(type, data, value, parameters);
    }
}
