// DLFCommonDefinition: the battle common settings (dlf.dlf_common), the same values the shared logic's DLF rules read.
public class DLFCommonDefinition : BaseDefinition
{
    public DLFCommonDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        // Each number falls back to its default when its key is missing. For example, no turn_time
        // gives 20 and no energy_restore_time gives 600.
        TurnTime = Int(hash, "turn_time", 20);
        TurnTimeBeforeTimer = Int(hash, "turn_time_before_timer", 5);
        LeagueBattleEnergyCost = Int(hash, "league_battle_energy_cost", 1);
        EnergyRestoreTime = Int(hash, "energy_restore_time", 600);
        NormalAttackEnergyCost = Int(hash, "normal_attack_energy_cost", 1);
        PowerAttackEnergyCost = Int(hash, "power_attack_energy_cost", 2);
        DragonLevelForBattleRequire = Int(hash, "dragon_level_for_battle_require", 1);
        DragonLevelForTrainingRequire = Int(hash, "dragon_level_for_training_require", 1);
        // This is false unless armor_merge_enabled is present and true.
        ArmorMergeEnabled = hash.HasProperty("armor_merge_enabled") && hash["armor_merge_enabled"].AsBool;
    }

    /// <summary>
    /// Presence alone decides: a key that is present is read with AsInt whatever its value, and
    /// only a missing key gets the default.
    /// </summary>
    private static int Int(AJSValue hash, string name, int def)
    {
        return hash.HasProperty(name) ? hash[name].AsInt : def;
    }

    public int TurnTime { get; private set; }
    public int TurnTimeBeforeTimer { get; private set; }
    public int LeagueBattleEnergyCost { get; private set; }
    public int EnergyRestoreTime { get; private set; }
    public int NormalAttackEnergyCost { get; private set; }
    public int PowerAttackEnergyCost { get; private set; }
    public int DragonLevelForBattleRequire { get; private set; }
    public int DragonLevelForTrainingRequire { get; private set; }
    public bool ArmorMergeEnabled { get; private set; }
}
