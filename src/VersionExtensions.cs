// Version helper: compares the app's build version with a section's lowest version.
using System;

public static class VersionExtensions
{
    /// <summary>True when this version is the given one or later.</summary>
    public static bool IsVerionHigher(this Version version, Version other)
    {
        return version.CompareTo(other) >= 0;
    }
}
