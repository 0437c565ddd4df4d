// Archipelagos module: which islands (defs archipelagos.<id>.islands) make up each archipelago.
namespace mimevel.modules
{
	public class Archipelagos : global::haxe.lang.HxObject
	{
		public Archipelagos(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Archipelagos()
		{
		}
		
		
		/// <summary>
		/// The archipelago whose islands list the island; the first archipelago of the definitions
		/// for an island none lists (or null).
		/// </summary>
		public static string detectArchipelago(string island)
		{
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"archipelagos"})));
			int i = 0;
			while (( i < keys.length ))
			{
				string archipelago = global::haxe.lang.Runtime.toString(keys[i]);
				i++;
				if (( global::mimevel.modules.Archipelagos.islandsOf(archipelago).indexOf(island, default(global::haxe.lang.Null<int>)) != -1 ))
				{
					return archipelago;
				}
			}
			
			return ( (keys.length == 0) ? null : global::haxe.lang.Runtime.toString(keys[0]) );
		}
		
		
		public static global::haxe.root.Array<object> islandsOf(string archipelago)
		{
			object islands = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"archipelagos", archipelago, "islands"}));
			return ( (islands == null) ? new global::haxe.root.Array<object>() : ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (islands) ))) ) );
		}
		
		
		/// <summary>
		/// The archipelago's islands that the player has on the map.
		/// </summary>
		public virtual global::haxe.root.Array<object> getAvailableIslands(string archipelagoTypeId)
		{
			global::haxe.root.Array<object> islands = global::mimevel.modules.Archipelagos.islandsOf(archipelagoTypeId);
			global::haxe.root.Array<object> available = new global::haxe.root.Array<object>();
			int i = 0;
			while (( i < islands.length ))
			{
				string island = global::haxe.lang.Runtime.toString(islands[i]);
				i++;
				if (( global::haxe.root.globals.context.map.items.getItemsByType(island).length > 0 ))
				{
					available.push(island);
				}
			}
			
			return available;
		}
		
		
	}
}
