// Stand-in for the game's DLFSuperSkillsDefinition: the battle super skills table (dlf.super_skills), kept by id.
using System.Collections.Generic;

public class DLFSuperSkillsDefinition : BaseDefinition
{
    public DLFSuperSkillsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        SuperSkills = new Dictionary<string, AJSValue>();
        foreach (var id in hash.GetPropertyNames())
            SuperSkills[id] = hash[id];
    }

    /// <summary>Each super skill's data; the battle views read them as DLFSuperSkillDefinition, not in the build yet.</summary>
    public Dictionary<string, AJSValue> SuperSkills { get; private set; }
}
