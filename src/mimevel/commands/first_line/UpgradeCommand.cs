// UpgradeCommand: turns a placed map item into its upgrade_type in place (args item_id, coords, buy_for_real_balance, time), as the client's upgrade tool sends it.
namespace mimevel.commands.first_line
{
	public class UpgradeCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public UpgradeCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public UpgradeCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// Pays the upgrade type's buy_cost (buy_for_real_balance pays it in real_balance only). The
		/// item keeps its id, archipelago and dragons; it takes the upgrade type at coords and starts in
		/// that type's state 0.
		/// </summary>
		public virtual void execute(object args)
		{
			int itemId = ((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true)) );
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			global::mimevel.modules.Map map = global::haxe.root.globals.context.map;
			global::mimevel.core.DataStorage storage = global::haxe.root.globals.context.storage;
			string typeId = map.getItemType(itemId);
			object upgradeType = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId, "upgrade_type"}));
			if (( upgradeType == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Item has no upgrade ", global::haxe.lang.Runtime.toString(itemId)), "item_not_found"));
			}
			
			string next = global::haxe.lang.Runtime.toString(upgradeType);
			object cost = global::CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", next, "buy_cost"})));
			if (( ( cost != null ) && global::haxe.root.Reflect.hasField(args, "buy_for_real_balance") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(args, "buy_for_real_balance", 729106058, true)) ))
			{
				global::haxe.root.Reflect.deleteField(cost, "game_balance");
			}
			
			global::haxe.root.globals.context.market.buy(next, cost, global::mimevel.modules._Reason.Reason_Impl_.createUpgrade(typeId), new global::haxe.lang.Null<bool>(true, true));
			string path = global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(itemId));
			object item = global::CopyObject.copyObject<object>(storage.getProperty(path, true));
			global::haxe.root.Reflect.setField(item, "type_id", next);
			if (global::haxe.root.Reflect.hasField(args, "coords"))
			{
				global::haxe.root.Reflect.setField(item, "coords", global::CopyObject.copyObject<object>(global::haxe.lang.Runtime.getField(args, "coords", 1216652318, true)));
			}
			
			global::haxe.root.Reflect.setField(item, "state", global::mimevel.core.DataStorage.record(new object[]{"start_time", ((double) (time) ), "duration", ((double) (map.stateDuration(next, 0)) ), "state_id", ((double) (0) )}));
			// The client makes a map item's model once, for its type: the old record goes before the new one comes.
			map.items.removeFromTypeIndex(itemId, typeId);
			storage.set_property(path, null);
			storage.set_property(path, item);
			storage.set_property(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.item_type_index.", next), "."), global::haxe.lang.Runtime.toString(itemId)), true);
			map.obstacles.get_squareIndex().add_object(itemId, map.obstacles.getMapItemBoundsById(itemId, default(global::haxe.lang.Null<bool>)));
		}
		
		
	}
}
