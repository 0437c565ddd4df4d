// ClickCommand: collects what a map item has ready (args item_id, time, archipelago_id).
namespace mimevel.commands.first_line
{
	public class ClickCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public ClickCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ClickCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// A farm with a grown crop gives the crop's food and is emptied; a breeding place whose
		/// breeding is over gives the egg of the child (placed at the breeding place, the parents
		/// are free again); any other item whose state is over moves on to its next state. Anything
		/// still running, or with nothing to collect, throws.
		/// </summary>
		public virtual void execute(object args)
		{
			// item_id arrives as a number and is cut to int, and the item must exist before any of
			// its data is read.
			int itemId = ((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true)) );
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			global::mimevel.modules.Map map = global::haxe.root.globals.context.map;
			global::mimevel.core.DataStorage storage = global::haxe.root.globals.context.storage;
			map.checkItemExists(itemId);
			string itemPath = global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(itemId));
			// A farm is recognised by a crop_id on the item; the crop is itself a map item with
			// its own state, so the crop's state, not the farm's, must be finished.
			object cropId = storage.getProperty(global::haxe.lang.Runtime.concat(itemPath, ".crop_id"), false);
			if (( cropId != null ))
			{
				int crop = global::haxe.lang.Runtime.toInt(cropId);
				this.checkFinished(crop, time);
				// The food amount comes from the crop's type definition, read while the crop is
				// still on the map; the crop is then removed and the farm's crop_id cleared.
				object food = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", map.getItemType(crop), "food"}));
				map.items.removeItem(crop);
				storage.set_property(global::haxe.lang.Runtime.concat(itemPath, ".crop_id"), null);
				// Food is added only when the crop type defines it, and it is paid with the farm's
				// id; either way the click ends here.
				if (( food != null ))
				{
					global::haxe.root.globals.context.player.change_resource_balance(global::mimevel.core.DataStorage.record(new object[]{"food", ((double) (global::haxe.lang.Runtime.toDouble(food)) )}), true, null, itemId, new global::haxe.lang.Null<bool>(true, true));
				}
				
				return ;
			}
			
			// Breeding and plain state changes both need the item's own state to be finished.
			this.checkFinished(itemId, time);
			object breeding = storage.getProperty(global::haxe.lang.Runtime.concat(itemPath, ".breeding"), true);
			if (( breeding != null ))
			{
				// The child egg takes the breeding's type_id, sits at this breeding place
				// (location_id is the item id) and starts its state 0 at the click time.
				string child = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(breeding, "type_id", 2027188096, true));
				object egg = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				global::haxe.root.Reflect.setField(egg, "type_id", child);
				global::haxe.root.Reflect.setField(egg, "location_id", itemId);
				global::haxe.root.Reflect.setField(egg, "state", global::mimevel.core.DataStorage.record(new object[]{"start_time", ((double) (time) ), "duration", ((double) (map.stateDuration(child, 0)) ), "state_id", ((double) (0) )}));
				map.items.addItem(egg, null);
				// Both parents are released with clearActivity before the breeding record is
				// cleared.
				map.dragons.clearActivity(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(breeding, "mother_id", 2107368087, true)));
				map.dragons.clearActivity(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(breeding, "father_id", 406832606, true)));
				storage.set_property(global::haxe.lang.Runtime.concat(itemPath, ".breeding"), null);
				return ;
			}
			
			int stateId = map.stateId(itemId);
			// An item moves on only when its type defines a next state; for example, an item in
			// state 2 whose type has no state 3 throws nothing_to_collect.
			if (( map.stateDef(map.getItemType(itemId), ( stateId + 1 )) == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Nothing to collect ", global::haxe.lang.Runtime.toString(itemId)), "nothing_to_collect"));
			}
			
			// Only the new state id and the time are given, and the optional values stay at their
			// defaults.
			map.changeMapItemState(itemId, ( stateId + 1 ), time, default(global::haxe.lang.Null<double>), default(global::haxe.lang.Null<double>), default(global::haxe.lang.Null<bool>));
		}
		
		
		/// <summary>
		/// Throws state_not_finished carrying the item id when isStateFinished reports the state
		/// still running at time, and returns quietly otherwise.
		/// </summary>
		public virtual void checkFinished(int itemId, double time)
		{
			if ( ! (global::haxe.root.globals.context.map.isStateFinished(itemId, time)))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("State is not finished ", global::haxe.lang.Runtime.toString(itemId)), "state_not_finished"));
			}
		}
		
		
	}
}
