/// <summary>
/// Info kinds; each value except Non carries a TypeMap attribute naming a dialog mediator type.
/// </summary>
public enum InfoType
{
    Non,
    [TypeMap(typeof(DialogDragonInfoMediator))]
    Dragon,
    [TypeMap(typeof(DialogRandomEggInfoMediator))]
    RandomEgg,
    [TypeMap(typeof(DialogArmorCraftProcessMediator))]
    Armor,
    [TypeMap(typeof(DialogHelpMediator))]
    Info,
    [TypeMap(typeof(DialogMapObjectInfoMediator))]
    MapObject
}
