// DLFSuperSkillDefinition: one super skill (dlf.super_skills.<id>), paid for in real balance.
public class DLFSuperSkillDefinition
{
    /// <summary>
    /// Copies four keys from one super skill's hash. The HUD passes this object to a super skill
    /// slot together with the battle's cooldown, which it looks up by table id.
    /// </summary>
    public DLFSuperSkillDefinition(AJSValue hash)
    {
        SkillId = hash["skill_id"].AsInt;
        SkillName = hash["skill_name"].AsString;
        IconId = hash["icon_id"].AsString;
        CostRealBalance = hash["cost_real_balance"].AsInt;
    }

    public int SkillId { get; private set; }
    public string SkillName { get; private set; }
    public string IconId { get; private set; }
    public int CostRealBalance { get; private set; }
}
