// TickMapItemCommand: moves a map item whose state is over on to its next state (args item_id, time).
namespace mimevel.commands.first_line
{
	public class TickMapItemCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public TickMapItemCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public TickMapItemCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// The next state starts when the finished one ended; nothing happens while the state
		/// runs, when the definition has no next state or for a hatched egg.
		/// </summary>
		public virtual void execute(object args)
		{
			int itemId = ((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true)) );
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			global::mimevel.modules.Map map = global::haxe.root.globals.context.map;
			map.checkItemExists(itemId);
			int stateId = map.stateId(itemId);
			// A hatched egg (a dragon's state 1) waits in its nursery for hatch_dragon.
			if (( ! (map.isStateFinished(itemId, time)) || ( map.stateDef(map.getItemType(itemId), ( stateId + 1 )) == null ) || ( ( stateId == 1 ) && global::mimevel.modules.Dragons.isDragonType(map.getItemType(itemId)) ) ))
			{
				return ;
			}
			
			// A dragon obstacle whose cleaning is over leaves the map instead of entering its last state; its dragons are free again.
			global::haxe.root.Array<object> cleaners = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(map.itemPath(itemId), ".dragons_id"), false)) ))) );
			if (( ( cleaners != null ) && ( map.stateDef(map.getItemType(itemId), ( stateId + 2 )) == null ) ))
			{
				int i = 0;
				while (( i < cleaners.length ))
				{
					map.dragons.clearActivity(global::haxe.lang.Runtime.toInt(cleaners[i++]));
				}
				
				map.items.removeItem(itemId);
				return ;
			}
			
			object state = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat(map.itemPath(itemId), ".state"), false);
			double ended = ( (state == null) ? time : ( global::haxe.lang.Runtime.getField_f(state, "start_time", 150425674, true) + global::haxe.lang.Runtime.getField_f(state, "duration", 344854356, true) ) );
			map.changeMapItemState(itemId, ( stateId + 1 ), ended, default(global::haxe.lang.Null<double>), default(global::haxe.lang.Null<double>), default(global::haxe.lang.Null<bool>));
		}
		
		
	}
}
