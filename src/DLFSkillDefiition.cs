// DLFSkillDefiition: one battle skill (dlf.skills.<id>).
public class DLFSkillDefiition
{
    public DLFSkillDefiition(AJSValue hash)
    {
        SkillId = hash["skill_id"].IsNull ? 0 : hash["skill_id"].AsInt;
        SkillName = hash.HasProperty("skill_name") ? hash["skill_name"].AsString : null;
        IconId = hash.HasProperty("icon_id") ? hash["icon_id"].AsString : null;
        ElementType = hash["element_type"].IsNull ? 0 : hash["element_type"].AsInt;
        SkillLevel = hash["skill_level"].IsNull ? 0 : hash["skill_level"].AsInt;
    }

    public int SkillId { get; private set; }
    public string SkillName { get; private set; }
    public string IconId { get; private set; }
    public int ElementType { get; private set; }
    public int SkillLevel { get; private set; }

    /// <summary>Where on the dragon a skill effect appears.</summary>
    public enum SpawnPointNames
    {
        Center
    }

    /// <summary>The dragon parameters a skill changes.</summary>
    public enum ChangedState
    {
        power
    }

    /// <summary>One parameter change a skill made: old and new value, whether it was critical, the element coefficient.</summary>
    public class DLFChangedState
    {
        public ChangedState param_name;
        public int old_value;
        public int new_value;
        public bool critical;
        public float element_coef;
    }
}
