// ArmorModel: one armour the player holds ({item_id, type_id, level, experience, attack, defense, available_slots, max_level, slots{index: {type_id}}}), with its definition.
using System.Collections.Generic;
using Guilds.Attributes;
using Parsing;

public class ArmorModel : INotifyingEntity
{
    public class InsertedAmulet : INotifyingEntity
    {
        [StateId]
        public int Slot { get; set; }
        public string TypeId { get; set; }
    }

    public ArmorModel()
    {
        Slots = new Dictionary<int, InsertedAmulet>();
    }

    [StateId]
    public int ItemId { get; set; }
    public string TypeId { get; set; }
    public int Level { get; set; }
    public int MaxLevel { get; set; }
    public int Experience { get; set; }
    public double Attack { get; set; }
    public double Defense { get; set; }
    public int AvailableSlots { get; set; }
    public Dictionary<int, InsertedAmulet> Slots { get; set; }

    public ArmorDefinition Definition
    {
        get { return Locator.Def.Armors.GetArmor(TypeId); }
    }
}
