// HelpInfo: the habitats chosen on a friend's map for the player to help with.
using System.Collections.Generic;

public class HelpInfo
{
    public HelpInfo()
    {
        HabitatIds = new List<int>();
    }

    public List<int> HabitatIds { get; private set; }

    /// <summary>True while no habitats are chosen: the visit then picks new ones.</summary>
    public bool IsNeedNewSelection
    {
        get { return HabitatIds.Count == 0; }
    }

    /// <summary>The suns (chosen habitats) still waiting on the friend's map; none means the next visit gives new ones.</summary>
    public int GetSunAvailable()
    {
        return HabitatIds.Count;
    }

    /// <summary>A habitat list from the storage ([ids]); null clears it.</summary>
    public void Update(AJSValue value)
    {
        HabitatIds.Clear();
        if (value != null && !value.IsNull)
            foreach (AJSValue id in value.ToList())
                HabitatIds.Add(id.AsInt);
    }
}
