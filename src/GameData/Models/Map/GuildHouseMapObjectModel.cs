namespace GameData.Models.Map
{
    /// <summary>The guild house on the map; state 2 is built.</summary>
    public class GuildHouseMapObjectModel : MapObjectModel
    {
        public GuildHouseMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }
    }
}
