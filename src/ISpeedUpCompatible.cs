/*
 * Declares what a speed-up works with: a remaining wait time and an int cost.
 */
using System;

public interface ISpeedUpCompatible {
    TimeSpan WaitTime { get; }

    int Cost { get; }
}
