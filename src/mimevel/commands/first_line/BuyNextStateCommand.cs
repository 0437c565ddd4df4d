// BuyNextStateCommand: pays to finish the running state of a map item at once (args item_id, time).
namespace mimevel.commands.first_line
{
	public class BuyNextStateCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public BuyNextStateCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public BuyNextStateCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// While time is left, one real_balance an hour begun of it is paid (90 minutes cost 2), as the
		/// client's BuyNextStateCost shows it; the state then ends at time. A state already over costs nothing.
		/// </summary>
		public virtual void execute(object args)
		{
			int itemId = ((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true)) );
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			global::mimevel.modules.Map map = global::haxe.root.globals.context.map;
			map.checkItemExists(itemId);
			string typeId = map.getItemType(itemId);
			string statePath = global::haxe.lang.Runtime.concat(map.itemPath(itemId), ".state");
			object state = global::haxe.root.globals.context.storage.getProperty(statePath, true);
			if (( ( state == null ) || map.isStateFinished(itemId, time) ))
			{
				return ;
			}
			
			double left = ( ( global::haxe.lang.Runtime.getField_f(state, "start_time", 150425674, true) + global::haxe.lang.Runtime.getField_f(state, "duration", 344854356, true) ) - time );
			object cost = global::mimevel.core.DataStorage.record(new object[]{"real_balance", global::System.Math.Ceiling(( left / 3600000 ))});
			global::haxe.root.globals.context.market.buy(typeId, cost, global::mimevel.modules._Reason.Reason_Impl_.CreateBuy(typeId), new global::haxe.lang.Null<bool>(true, true));
			global::haxe.lang.Runtime.setField_f(state, "duration", 344854356, ( time - global::haxe.lang.Runtime.getField_f(state, "start_time", 150425674, true) ));
			global::haxe.root.globals.context.storage.set_property(statePath, state);
		}
		
		
	}
}
