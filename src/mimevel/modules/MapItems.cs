// MapItems module: the items on the map (map.items) and the index of
// item ids by type (map.item_type_index.<type_id>.<item_id> = true).
namespace mimevel.modules
{
	public class MapItems : global::haxe.lang.HxObject
	{
		public MapItems(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MapItems()
		{
		}
		
		
		/// <summary>
		/// The ids of all items of the type (dragons and eggs included), lowest first.
		/// </summary>
		public virtual global::haxe.root.Array<int> getItemsByType(string typeId)
		{
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, bool>(global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.item_type_index.", typeId), false));
			global::haxe.root.Array<int> ids = new global::haxe.root.Array<int>();
			int i = 0;
			while (( i < keys.length ))
			{
				ids.push(global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(keys[i])).@value);
				i++;
			}
			
			return ids;
		}
		
		
		/// <summary>
		/// The lowest id in map.items whose definition's map_item_type (such as "smeltery") is the
		/// type and whose state_id is one of the states; null when there is none.
		/// </summary>
		public virtual object getItemByTypeAndState(string mapItemType, global::haxe.root.Array<object> states)
		{
			global::haxe.root.Array<object> keys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(global::haxe.root.globals.context.storage.getProperty("map.items", false));
			int i = 0;
			while (( i < keys.length ))
			{
				int id = global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(keys[i])).@value;
				i++;
				object type = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", global::haxe.root.globals.context.map.getItemType(id), "map_item_type"}));
				if (!global::haxe.lang.Runtime.valEq(global::haxe.lang.Runtime.toString(type), mapItemType))
				{
					continue;
				}
				
				int j = 0;
				while (( j < states.length ))
				{
					if (( global::haxe.lang.Runtime.toInt(states[j]) == global::haxe.root.globals.context.map.stateId(id) ))
					{
						return id;
					}
					
					j++;
				}
			}
			
			return null;
		}
		
		
		public virtual void removeFromTypeIndex(int itemId, string typeId)
		{
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.item_type_index.", typeId), "."), global::haxe.lang.Runtime.toString(itemId)), null);
		}
		
		
		/// <summary>
		/// Puts item (with its type_id) on the map under a new id: map.items.&lt;id&gt; with
		/// item_id set, the type index and, given an archipelago, map.archipelagos.&lt;arch&gt;.
		/// The new id is one past the highest id used so far (map.last_item_id).
		/// </summary>
		public virtual int addItem(object item, string archipelagoId)
		{
			return this.addItemAt("map.items.", item, archipelagoId);
		}
		
		
		/// <summary>
		/// addItem under another collection (map.crops. for a crop) sharing the ids and type index.
		/// </summary>
		public virtual int addItemAt(string collection, object item, string archipelagoId)
		{
			int id = ( ((int) (global::mimevel.modules.Player.amountAt("map.last_item_id")) ) + 1 );
			global::mimevel.core.DataStorage storage = global::haxe.root.globals.context.storage;
			id = global::System.Math.Max(id, ( global::mimevel.modules.MapItems.highestKey(storage.getProperty("map.items", false)) + 1 ));
			id = global::System.Math.Max(id, ( global::mimevel.modules.MapItems.highestKey(storage.getProperty("map.dragons", false)) + 1 ));
			id = global::System.Math.Max(id, ( global::mimevel.modules.MapItems.highestKey(storage.getProperty("map.crops", false)) + 1 ));
			storage.set_property("map.last_item_id", id);
			global::haxe.lang.Runtime.setField_f(item, "item_id", 1602280135, ((double) (id) ));
			string typeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "type_id", 2027188096, true));
			// The archipelago entry goes first: the client shows a new item only if it is on the archipelago shown.
			if (( archipelagoId != null ))
			{
				storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.archipelagos.", archipelagoId), "."), global::haxe.lang.Runtime.toString(id)), true);
			}
			
			storage.set_property(global::haxe.lang.Runtime.concat(collection, global::haxe.lang.Runtime.toString(id)), item);
			storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.item_type_index.", typeId), "."), global::haxe.lang.Runtime.toString(id)), true);
			if (global::haxe.root.Reflect.hasField(item, "coords"))
			{
				global::haxe.root.globals.context.map.obstacles.get_squareIndex().add_object(id, global::haxe.root.globals.context.map.obstacles.getMapItemBoundsById(id, default(global::haxe.lang.Null<bool>)));
			}
			
			return id;
		}
		
		
		/// <summary>
		/// Takes the item off the map: map.items (map.crops for a crop), the type index and every archipelago list.
		/// </summary>
		public virtual void removeItem(int itemId)
		{
			global::mimevel.core.DataStorage storage = global::haxe.root.globals.context.storage;
			string key = global::haxe.lang.Runtime.toString(itemId);
			this.removeFromTypeIndex(itemId, global::haxe.root.globals.context.map.getItemType(itemId));
			storage.set_property(global::haxe.root.globals.context.map.itemPath(itemId), null);
			global::haxe.root.Array<object> archipelagos = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(storage.getProperty("map.archipelagos", false));
			int i = 0;
			while (( i < archipelagos.length ))
			{
				string path = global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.archipelagos.", global::haxe.lang.Runtime.toString(archipelagos[i])), "."), key);
				i++;
				if (storage.has_property(path))
				{
					storage.set_property(path, null);
				}
			}
		}
		
		
		public static int highestKey(object map)
		{
			global::haxe.root.Array<object> ids = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedDescendingIntKeys<object, object>(map);
			return ( (ids.length == 0) ? 0 : global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(ids[0])).@value );
		}
		
		
	}
}
