// DLFBattleDragonModel: one dragon of a battle (player.battle.dragons.<id>), as the shared logic keeps it.
using System.Collections.Generic;

public class DLFBattleDragonModel
{
    public class SelectedBattleSkill
    {
        public string skill_id;
        public int coolDown;
    }

    public class DLFBattleArmor
    {
        public string type_id;
    }

    public string id;
    public string dragon_definition_id;
    public string team;
    public int level;
    public int max_hp;
    public int rang;
    public int killed_dragons;
    /// <summary>
    /// Starts as an empty dictionary. Parse replaces it with the parsed cooldowns.
    /// </summary>
    public Dictionary<string, SelectedBattleSkill> selected_skill_ids = new Dictionary<string, SelectedBattleSkill>();
    public DLFBattleArmor armor;
    public DragonDefinition mDragonDef;

    public int CurHP { get; set; }
    public string Dragonname { get; set; }

    public static DLFBattleDragonModel Parse(AJSValue value)
    {
        DLFBattleDragonModel dragon = new DLFBattleDragonModel();
        // These fields, and cur_hp below, are read without presence checks. cur_hp goes to CurHP.
        dragon.id = value["id"].AsString;
        dragon.dragon_definition_id = value["dragon_definition_id"].AsString;
        dragon.team = value["team"].AsString;
        dragon.level = value["level"].AsInt;
        dragon.max_hp = value["max_hp"].AsInt;
        dragon.CurHP = value["cur_hp"].AsInt;
        dragon.rang = value["rang"].AsInt;
        dragon.killed_dragons = value["killed_dragons"].AsInt;
        // A missing or null name falls back to the definition id.
        dragon.Dragonname = value.HasProperty("name") && !value["name"].IsNull ? value["name"].AsString : dragon.dragon_definition_id;
        dragon.selected_skill_ids = DLFBattleModel.ParseCooldowns(value["selected_skill_ids"]);
        // armor stays null unless the entry has a non-null armor object with a type_id.
        if (value.HasProperty("armor") && !value["armor"].IsNull && value["armor"].HasProperty("type_id"))
            dragon.armor = new DLFBattleArmor { type_id = value["armor"]["type_id"].AsString };
        // The definition is looked up once through Locator.Def at parse time and kept with the
        // dragon.
        dragon.mDragonDef = Locator.Def.GetDefinition<DragonDefinition>(dragon.dragon_definition_id);
        return dragon;
    }
}
