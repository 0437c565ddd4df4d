// SellCommand: sells a placed map item (args item_id, type_id).
namespace mimevel.commands.first_line
{
	public class SellCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public SellCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public SellCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// The item must exist with the given type, and its definition must be sellable. The player
		/// gets the definition's sell_cost; the item leaves the map with the crop growing on it.
		/// </summary>
		public virtual void execute(object args)
		{
			int itemId = ((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true)) );
			string typeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "type_id", 2027188096, true));
			global::mimevel.modules.Map map = global::haxe.root.globals.context.map;
			global::mimevel.core.DataStorage storage = global::haxe.root.globals.context.storage;
			map.checkItemExists(itemId);
			// The client names the type it thinks it is selling, and a mismatch with the stored
			// type throws wrong_type before anything is paid.
			if (( map.getItemType(itemId) != typeId ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Item is not of type ", typeId), "wrong_type"));
			}
			
			object def = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId}));
			// A definition must exist and carry sellable set to true; a missing flag counts as not
			// sellable.
			if (( ( def == null ) ||  ! (global::haxe.root.Reflect.hasField(def, "sellable")) ||  ! (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(def, "sellable", 937110060, true))) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Item can not be sold ", typeId), "not_sellable"));
			}
			
			object cost = global::haxe.lang.Runtime.getField(def, "sell_cost", 29891930, false);
			// A sellable type without sell_cost is still removed with nothing paid; when paid, the
			// payment carries a sell reason and the item id.
			if (( cost != null ))
			{
				global::haxe.root.globals.context.player.change_resource_balance(global::CopyObject.copyObject<object>(cost), true, global::mimevel.modules._Reason.Reason_Impl_.CreateSell(typeId), itemId, new global::haxe.lang.Null<bool>(true, true));
			}
			
			// The crop id is read while the farm's data is still stored; the crop is removed
			// first, then the item itself, so a farm holding crop 17 removes item 17 and then the
			// farm.
			object cropId = storage.getProperty(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("map.items.", global::haxe.lang.Runtime.toString(itemId)), ".crop_id"), false);
			if (( cropId != null ))
			{
				map.items.removeItem(global::haxe.lang.Runtime.toInt(cropId));
			}
			
			map.items.removeItem(itemId);
		}
		
		
	}
}
