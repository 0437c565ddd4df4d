// Plain speed-up subject: a price and the wait it skips, as SpeedUpHelper takes them.
using System;

public class SimplySpeedUpCompatible : ISpeedUpCompatible
{
    public TimeSpan WaitTime { get; set; }

    public int Cost { get; set; }
}
