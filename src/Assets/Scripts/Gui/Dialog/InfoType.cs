/*
 * Info dialog kinds. Every member except None carries a TypeMapAttribute naming a mediator type,
 * and None is the zero default.
 */
namespace Assets.Scripts.Gui.Dialog
{
    public enum InfoType
    {
        None,
        /// <summary>
        /// The attribute ties a member to its mediator, for example Help to DialogHelpMediator, so
        /// a new kind needs both a member and a mapping.
        /// </summary>
        [TypeMapAttribute(typeof(DialogHelpMediator))]
        Help,
        [TypeMapAttribute(typeof(DialogRandomEggInfoMediator))]
        RandomEgg,
        [TypeMapAttribute(typeof(DialogDragonInfoMediator))]
        Dragon,
        [TypeMapAttribute(typeof(DialogMapObjectInfoMediator))]
        MapObject,
        [TypeMapAttribute(typeof(DialogArmorCraftProcessMediator))]
        ArmorCraftProcess,
        [TypeMapAttribute(typeof(DialogAmuletCraftProcessMediator))]
        AmuletCraftProcess
    }
}
