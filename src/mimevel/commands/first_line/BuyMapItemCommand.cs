// BuyMapItemCommand: buys a map item (args type_id, coords, rotation, archipelago_id, time) and places it in its state 0.
namespace mimevel.commands.first_line
{
	public class BuyMapItemCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public BuyMapItemCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BuyMapItemCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// Pays the definition's buy_cost (buy_for_real_balance pays it in real_balance only, or the active
		/// market sale's buy_cost for the item, events.events.market.extra.map_items).
		/// </summary>
		public virtual void execute(object args)
		{
			string typeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "type_id", 2027188096, true));
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			// The whole definition is fetched first, so an unknown type is refused before anything
			// is paid.
			object def = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId}));
			if (( def == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Unknown map item type ", typeId), "item_not_found"));
			}
			
			object cost = global::CopyObject.copyObject<object>(global::haxe.lang.Runtime.getField(def, "buy_cost", 1017346342, false));
			// The cost changes only when the definition has a buy_cost and the client sets
			// buy_for_real_balance to true; otherwise buy_cost is paid as it stands.
			if (( ( cost != null ) && global::haxe.root.Reflect.hasField(args, "buy_for_real_balance") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(args, "buy_for_real_balance", 729106058, true)) ))
			{
				object sale = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"events", "events", "market", "extra", "map_items", typeId, "buy_cost"}));
				// A sale price applies only when one is defined for this type and the market event
				// is active at the command's time; the check is given a record holding "market"
				// and that time.
				if (( ( sale != null ) && global::haxe.root.globals.context.event_manager.eventIsActive(new global::haxe.lang.DynamicObject(new int[]{501799892}, new object[]{"market"}, new int[]{936769581}, new double[]{time})) ))
				{
					cost = global::CopyObject.copyObject<object>(sale);
				}
				else
				{
					// Without an active sale, the game_balance part is dropped and the rest is
					// charged; for example, buy_cost {game_balance: 500, real_balance: 5} is
					// charged as {real_balance: 5}.
					global::haxe.root.Reflect.deleteField(cost, "game_balance");
				}
				
			}
			
			// Payment runs before the item record is built, so nothing is placed unless market.buy
			// returns.
			global::haxe.root.globals.context.market.buy(typeId, cost, global::mimevel.modules._Reason.Reason_Impl_.CreateBuy(typeId), new global::haxe.lang.Null<bool>(true, true));
			object item = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Reflect.setField(item, "type_id", typeId);
			global::haxe.root.Reflect.setField(item, "coords", global::CopyObject.copyObject<object>(global::haxe.lang.Runtime.getField(args, "coords", 1216652318, true)));
			// rotation is 0 when the client leaves it out.
			global::haxe.root.Reflect.setField(item, "rotation", ( global::haxe.root.Reflect.hasField(args, "rotation") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(args, "rotation", 143015230, true)) : 0 ));
			// The new item starts in state 0 at the command's time, with the state-0 duration its
			// type defines.
			global::haxe.root.Reflect.setField(item, "state", global::mimevel.core.DataStorage.record(new object[]{"start_time", ((double) (time) ), "duration", ((double) (global::haxe.root.globals.context.map.stateDuration(typeId, 0)) ), "state_id", ((double) (0) )}));
			// A missing archipelago_id passes null to addItem.
			string archipelago = ( global::haxe.root.Reflect.hasField(args, "archipelago_id") ? global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "archipelago_id", 1064340661, true)) : null );
			global::haxe.root.globals.context.map.items.addItem(item, archipelago);
		}
		
		
	}
}
