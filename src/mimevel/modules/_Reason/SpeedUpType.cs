// SpeedUpType: which kind of speed-up buying an item's next state is.
namespace mimevel.modules._Reason
{
	public class SpeedUpType
	{
		/// <summary>
		/// "hatch" for a dragon egg, otherwise the item's map_item_type from its definition (such
		/// as "flying_island"); null for an item that is not on the map or has no map_item_type.
		/// </summary>
		public static string getType(int itemId)
		{
			object item = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(itemId)), false);
			if (( item == null ))
			{
				return null;
			}
			
			string typeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "type_id", 2027188096, true));
			if (global::mimevel.modules.Dragons.isDragonType(typeId))
			{
				return "hatch";
			}
			
			object mapItemType = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId, "map_item_type"}));
			return ( (mapItemType == null) ? null : global::haxe.lang.Runtime.toString(mapItemType) );
		}
		
		
	}
}
