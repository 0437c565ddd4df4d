// DLFSuperSkillsDefinition: the battle super skills table (dlf.super_skills), kept by id.
using System.Collections.Generic;

public class DLFSuperSkillsDefinition : BaseDefinition
{
    /// <summary>
    /// Builds one DLFSuperSkillDefinition per property of hash, keyed by the property name. The HUD
    /// fills its super skill slots from this dictionary and finds their cooldowns by the same key.
    /// </summary>
    public DLFSuperSkillsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        SuperSkills = new Dictionary<string, DLFSuperSkillDefinition>();
        foreach (var id in hash.GetPropertyNames())
            SuperSkills[id] = new DLFSuperSkillDefinition(hash[id]);
    }

    public Dictionary<string, DLFSuperSkillDefinition> SuperSkills { get; private set; }
}
