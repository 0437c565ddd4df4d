
/*
 * Reads a guild help request's cooldown and the price to skip it from the definition hash. Both
 * are integers and are set once, in the constructor. The base constructor is given a null hash, so
 * only Parse reads this type's data.
 */
namespace Assets.Scripts.GameData.Definitions.GuildHelp
{
    public class HelpRequestDefinition : BaseDefinition
    {
        // помощь гильдии, КД нового запроса
        private const string CoolDownPropKey = "cooldown";

        // стоимость пропуска кулдауна
        private const string CoolDownSkipPricePropKey = "cooldown_skip_price";

        public HelpRequestDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, null, generator)
        {
            Parse(hash);
        }

        public int CoolDown { get; private set; }

        public int CooldownSkipPrice { get; private set; }

        private void Parse(AJSValue hash)
        {
            CoolDown = hash[CoolDownPropKey].AsInt;
            CooldownSkipPrice = hash[CoolDownSkipPricePropKey].AsInt;
        }
    }
}
