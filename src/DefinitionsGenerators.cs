/*
 * Parses skill slot limits per dragon from a script hash. The table's constructor runs Parse,
 * which creates DragonSlots keyed by each top-level property name. Each entry's dragon_level,
 * dragon_rare_id and max_skill_slots become one DLFDragonSlotsDefinition.
 */
using System.Collections.Generic;


public class DLFDragonSlotsDefinition
{
    public int DragonLevel { get; set; }
    public int DragonRareId { get; set; }
    public int MaxSkillSlots { get; set; }
}


public class DLFDragonSlotsTableDefinitions : BaseDefinition
{
    public DLFDragonSlotsTableDefinitions(string _typeId, AJSValue _hash, DefGenerator _defGenerator) : base(_typeId, _hash, _defGenerator)
    {
        // Parse runs after the base constructor, so DragonSlots is filled as soon as the object
        // exists.
        Parse(_hash);
    }

    public Dictionary<string, DLFDragonSlotsDefinition> DragonSlots
    {
        get;
        private set;
    }

    private void Parse( IJSValue _hash )
    {
        // Each Parse call replaces the dictionary instead of merging into it.
        DragonSlots = new Dictionary<string, DLFDragonSlotsDefinition>();
        IJSValue lHash = _hash;
        List<string> lPropertyNames = lHash.GetPropertyNames();

        foreach (string lProperty in lPropertyNames)
        {
            int lDragonLevel = lHash[lProperty]["dragon_level"].AsInt;
            int lDragonRareId = lHash[lProperty]["dragon_rare_id"].AsInt;
            int lMaxSkillSlots = lHash[lProperty]["max_skill_slots"].AsInt;

            DLFDragonSlotsDefinition slotsDefinition = new DLFDragonSlotsDefinition
            {
                DragonLevel = lDragonLevel,
                DragonRareId = lDragonRareId,
                MaxSkillSlots = lMaxSkillSlots
            };
            
            DragonSlots.Add(lProperty, slotsDefinition);
        }
    }

}
