// DLFEnergyModel: the battle energy (player.energy, max_energy, last_energy_update_time).
using System;

public class DLFEnergyModel
{
    /// <summary>The new energy, after each change.</summary>
    public event Action<int> EnergyValueUpdated;

    public int Energy { get; private set; }
    public int MaxEnergy { get; private set; }
    public double LastUpdateTime { get; private set; }
    /// <summary>Seconds between two energy points (dlf_common.energy_restore_time).</summary>
    public double RestoreTime
    {
        get { return Locator.Def.DLFCommonDefinition.EnergyRestoreTime; }
    }

    /// <summary>Milliseconds until the next point (the last update time is the shared logic's, in ms); negative once it is due.</summary>
    public double TimeLeft
    {
        get { return LastUpdateTime + RestoreTime * 1000 - TimeProvider.Instance.GetTime(); }
    }

    /// <summary>One of the three keys of the player's state and its value.</summary>
    public void Update(string key, AJSValue value)
    {
        if (key == "energy")
        {
            Energy = value.AsInt;
            if (EnergyValueUpdated != null)
                EnergyValueUpdated(Energy);
        }
        else if (key == "max_energy")
            MaxEnergy = value.AsInt;
        else if (key == "last_energy_update_time")
            LastUpdateTime = value.AsNumber;
    }
}
