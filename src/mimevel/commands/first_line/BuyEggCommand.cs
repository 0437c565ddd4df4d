// BuyEggCommand: buys a dragon egg (args type_id, nursery_id, time) and puts it in the nursery (map.dragons, the nursery's dragons list), hatching in its state 0.
namespace mimevel.commands.first_line
{
	public class BuyEggCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public BuyEggCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BuyEggCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		public virtual void execute(object args)
		{
			// type_id must be a dragon type, and the same id keys the buy cost, the market
			// purchase, the buy reason and the egg's own type.
			string typeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "type_id", 2027188096, true));
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			if ( ! (global::mimevel.modules.Dragons.isDragonType(typeId)))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Not an egg ", typeId), "item_not_found"));
			}
			
			// The cost is map_items.<type_id>.buy_cost from the definitions, handed to market.buy
			// together with a buy reason for this type; the purchase happens before the egg record
			// exists.
			object cost = global::CopyObject.copyObject<object>(global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId, "buy_cost"})));
			global::haxe.root.globals.context.market.buy(typeId, cost, global::mimevel.modules._Reason.Reason_Impl_.CreateBuy(typeId), new global::haxe.lang.Null<bool>(true, true));
			object egg = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Reflect.setField(egg, "type_id", typeId);
			int nurseryId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(args, "nursery_id", 82608086, true));
			global::haxe.root.Reflect.setField(egg, "location_id", nurseryId);
			// The egg starts in state 0 at the command's time; for example, time 1000 with a
			// state-0 duration of 3600 stores start_time 1000, duration 3600, state_id 0.
			global::haxe.root.Reflect.setField(egg, "state", global::mimevel.core.DataStorage.record(new object[]{"start_time", ((double) (time) ), "duration", ((double) (global::haxe.root.globals.context.map.stateDuration(typeId, 0)) ), "state_id", ((double) (0) )}));
			// The client keeps eggs with the dragons (map.dragons) and a nursery's eggs in its dragons list.
			int eggId = global::haxe.root.globals.context.map.items.addItemAt("map.dragons.", egg, null);
			// addItemAt returns the new egg's id, which is then listed in the nursery given by
			// nursery_id, the same id stored as the egg's location_id.
			global::haxe.root.globals.context.map.listDragon(nurseryId, eggId, true);
		}
		
		
	}
}
