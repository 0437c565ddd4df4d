// MoveCommand: moves a placed map item (args item_id, coords, rotation, archipelago_id) as the client's move tool sends it.
namespace mimevel.commands.first_line
{
	public class MoveCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public MoveCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MoveCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// The item must exist, and its new bounds (the rotation turns them) must be allowed on the
		/// archipelago it goes to: its own, or archipelago_id when the move carries it there.
		/// </summary>
		public virtual void execute(object args)
		{
			// item_id is cut to int, and the item must exist before its type, size or archipelago
			// is looked up.
			int itemId = ((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true)) );
			global::mimevel.modules.Map map = global::haxe.root.globals.context.map;
			global::mimevel.core.DataStorage storage = global::haxe.root.globals.context.storage;
			map.checkItemExists(itemId);
			string key = global::haxe.lang.Runtime.toString(itemId);
			object coords = global::haxe.lang.Runtime.getField(args, "coords", 1216652318, true);
			int rotation = ( global::haxe.root.Reflect.hasField(args, "rotation") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(args, "rotation", 143015230, true)) : 0 );
			// Without archipelago_id the target is the archipelago whose list already holds the
			// item, which is null when no list holds it.
			string archipelago = ( global::haxe.root.Reflect.hasField(args, "archipelago_id") ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "archipelago_id", 1064340661, true)) : this.archipelagoOf(key) );
			object def = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", map.getItemType(itemId)}));
			// A type with no definition is treated as one square, with width and height 1.
			double width = ( (def == null) ? 1.0 : global::haxe.lang.Runtime.getField_f(def, "width", 1247983110, true) );
			double height = ( (def == null) ? 1.0 : global::haxe.lang.Runtime.getField_f(def, "height", 38537191, true) );
			// Odd rotations swap width and height; for example, a 2-wide, 3-high item at rotation
			// 1 checks a rect 3 wide and 2 high. In C#, -1 % 2 is -1, so a negative odd rotation
			// swaps them too.
			bool notRotated = ( ( rotation % 2 ) == 0 );
			// x and y go through toInt before the rect is built, and the same rect values are
			// stored as the new coords below.
			object rect = global::mimevel.core.DataStorage.record(new object[]{"h", ( notRotated ? height : width ), "w", ( notRotated ? width : height ), "x", ((double) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(coords, "x", 120, true))) ), "y", ((double) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(coords, "y", 121, true))) )});
			// The item's own id is passed along with the target archipelago and the rect, and
			// nothing is written until placement is allowed.
			if ( ! (map.placementAllowed(archipelago, rect, itemId)))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Can not place item here ", key), "wrong_coords"));
			}
			
			// Archipelago lists change only when the target does not list the item yet: it is
			// dropped from the list that held it, if any, and added to the target, so it stays in
			// one list.
			if ( ! (storage.has_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.archipelagos.", archipelago), "."), key))))
			{
				string from = this.archipelagoOf(key);
				if (( from != null ))
				{
					storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.archipelagos.", from), "."), key), null);
				}
				
				storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.archipelagos.", archipelago), "."), key), true);
			}
			
			storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", key), ".rotation"), rotation);
			// Coords are written from the rect, so they match what placementAllowed checked.
			storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", key), ".coords"), global::mimevel.core.DataStorage.record(new object[]{"x", global::haxe.lang.Runtime.getField_f(rect, "x", 120, true), "y", global::haxe.lang.Runtime.getField_f(rect, "y", 121, true)}));
			// The obstacle square index gets the new rect under the item id, after the stored data
			// is updated.
			map.obstacles.get_squareIndex().add_object(itemId, rect);
		}
		
		
		/// <summary>
		/// The archipelago whose list holds the item, or null.
		/// </summary>
		public virtual string archipelagoOf(string key)
		{
			// Walks the archipelago keys in orderedKeys order and returns the first whose list has
			// the key, so if two lists held the same item the earlier one wins.
			global::haxe.root.Array<object> archipelagos = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.orderedKeys<object, object>(global::haxe.root.globals.context.storage.getProperty("map.archipelagos", false));
			int i = 0;
			while (( i < archipelagos.length ))
			{
				string arch = global::haxe.lang.Runtime.toString(archipelagos[i]);
				i++;
				if (global::haxe.root.globals.context.storage.has_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.archipelagos.", arch), "."), key)))
				{
					return arch;
				}
			}
			
			return null;
		}
		
		
	}
}
