// ToolHelper: formats times and values as the game shows them, and small
// helpers (colours from hex, element bits, Unix time, MD5, picking objects under a screen point).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ToolHelper
{
    /// <summary>Locale keys of the days, hours, minutes and seconds parts, with the texts used
    /// when the locale has none; each text is a format for the count.</summary>
    public class TimeSchema
    {
        public readonly string[] Keys;
        public readonly string[] Defaults;

        public TimeSchema(string[] keys, string[] defaults)
        {
            Keys = keys;
            Defaults = defaults;
        }
    }

    // Timers and buttons: "1d 2h", "5m 3s".
    public static readonly TimeSchema SHORT_TIME_SCHEMA = new TimeSchema(
        new[] { "days_short", "hours_short", "mins_short", "secs_short" },
        new[] { "{0}d", "{0}h", "{0}m", "{0}s" });

    // Dialog texts: "1 days 2 hrs", "5 mins 3 secs".
    public static readonly TimeSchema DIALOG_TIME_SCHEMA = new TimeSchema(
        new[] { "days_stamp", "hours_stamp", "mins_stamp", "secs_stamp" },
        new[] { "{0} days", "{0} hrs", "{0} mins", "{0} secs" });

    private static readonly long[] UnitSeconds = { 86400, 3600, 60, 1 };
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>Milliseconds as at most maxParts units from the largest one present, seconds
    /// rounded up (1500 ms shows as 2s); shortMode leaves out the zero units after the first
    /// ("2h" rather than "2h 0m"). No time left shows as zero seconds.</summary>
    public static string StringifyTime(double milliseconds, TimeSchema schema = null, int maxParts = 3, bool shortMode = true)
    {
        schema = schema ?? SHORT_TIME_SCHEMA;
        long seconds = (long)Math.Ceiling(Math.Max(0, milliseconds) / 1000.0);
        List<string> parts = new List<string>();
        for (int i = 0; i < UnitSeconds.Length && parts.Count < maxParts; i++)
        {
            long count = seconds / UnitSeconds[i];
            seconds %= UnitSeconds[i];
            if (count > 0 || (parts.Count > 0 && !shortMode))
                parts.Add(TimeUnit(schema, i, count));
        }
        if (parts.Count == 0)
            parts.Add(TimeUnit(schema, UnitSeconds.Length - 1, 0));
        return string.Join(" ", parts.ToArray());
    }

    private static string TimeUnit(TimeSchema schema, int unit, long count)
    {
        string key = schema.Keys[unit];
        string format = Locale.Instance.GetString(key);
        return string.Format(format == key ? schema.Defaults[unit] : format, count);
    }

    /// <summary>Milliseconds as a clock: "h:mm:ss" (hours in all) with hours, else "m:ss".</summary>
    public static string MsToTime(long milliseconds, bool withHours)
    {
        TimeSpan time = TimeSpan.FromMilliseconds(Math.Max(0, milliseconds));
        if (withHours)
            return string.Format("{0}:{1:00}:{2:00}", (long)time.TotalHours, time.Minutes, time.Seconds);
        return string.Format("{0}:{1:00}", (long)time.TotalMinutes, time.Seconds);
    }

    /// <summary>A count with its thousands grouped: 54321 gives "54,321".</summary>
    public static string StringifyValue(this long value, string groupSeparator = null)
    {
        NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        format.NumberGroupSeparator = groupSeparator ?? ",";
        return value.ToString("#,0", format);
    }

    /// <summary>A chat message's time (Unix milliseconds) in local time: "HH:mm" today, else
    /// with the date in front.</summary>
    public static string TimeStampToChatFormat(this double timeStamp)
    {
        DateTime time = Epoch.AddMilliseconds(timeStamp).ToLocalTime();
        return time.ToString(time.Date == DateTime.Now.Date ? "HH:mm" : "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
    }

    /// <summary>Milliseconds since 1970 (UTC) of a date.</summary>
    public static long DateTimeToUnix(DateTime date)
    {
        return (long)(date.ToUniversalTime() - Epoch).TotalMilliseconds;
    }

    /// <summary>"69bb73" (or with alpha, "69bb73ff") as a colour.</summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        Func<int, float> channel = i => int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber) / 255f;
        return new Color(channel(0), channel(2), channel(4), hex.Length >= 8 ? channel(6) : 1f);
    }

    /// <summary>The lowest set bit of a mask (6 gives 2); 0 for none.</summary>
    public static int GetFirstBit(int mask)
    {
        return mask & -mask;
    }

    /// <summary>Lower-case hex MD5 of the text's UTF-8 bytes.</summary>
    public static string Md5Hash(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            StringBuilder hash = new StringBuilder();
            foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                hash.Append(b.ToString("x2"));
            return hash.ToString();
        }
    }

    /// <summary>The T components on the objects the ray through a screen point hits, nearest
    /// first; the camera defaults to the main one.</summary>
    public static List<T> GetByRaycast<T>(Vector3 screenPosition, Camera camera) where T : Component
    {
        List<T> found = new List<T>();
        if (camera == null)
            camera = Camera.main;
        if (camera == null)
            return found;
        RaycastHit[] hits = Physics.RaycastAll(camera.ScreenPointToRay(screenPosition));
        Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
        foreach (RaycastHit hit in hits)
        {
            T component = hit.collider != null ? hit.collider.GetComponent<T>() : null;
            if (component != null)
                found.Add(component);
        }
        return found;
    }
}
