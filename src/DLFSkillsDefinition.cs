// DLFSkillsDefinition: the battle skills table (dlf.skills), by id.
using System.Collections.Generic;

public class DLFSkillsDefinition : BaseDefinition
{
    /// <summary>
    /// Each property of hash becomes a DLFSkillDefiition under the same id. The battle HUD indexes
    /// this dictionary by skill_id, which throws for an id missing from the table.
    /// </summary>
    public DLFSkillsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Skills = new Dictionary<string, DLFSkillDefiition>();
        foreach (var id in hash.GetPropertyNames())
            Skills[id] = new DLFSkillDefiition(hash[id]);
    }

    public Dictionary<string, DLFSkillDefiition> Skills { get; private set; }
}
