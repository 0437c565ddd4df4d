// CleanObstacleCommand: starts clearing an obstacle from the map (args item_id, clean_for_real, time).
namespace mimevel.commands.first_line
{
	public class CleanObstacleCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public CleanObstacleCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public CleanObstacleCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// Only an obstacle (its definition has clean_cost) still in state 0 can be cleared. The
		/// player pays the clean_cost, or with clean_for_real the definition's buy_cost as the dragon
		/// obstacles do; the obstacle then enters its cleaning state 1, or leaves the map at once
		/// when its definition has no such state.
		/// </summary>
		public virtual void execute(object args)
		{
			int itemId = ((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true)) );
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			global::mimevel.modules.Map map = global::haxe.root.globals.context.map;
			map.checkItemExists(itemId);
			string typeId = map.getItemType(itemId);
			object def = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"map_items", typeId}));
			if (( ( def == null ) ||  ! (global::haxe.root.Reflect.hasField(def, "clean_cost")) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Item is not an obstacle ", typeId), "not_obstacle"));
			}
			
			if (( map.stateId(itemId) != 0 ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Obstacle is already being cleaned ", global::haxe.lang.Runtime.toString(itemId)), "wrong_state"));
			}
			
			bool forReal = ( global::haxe.root.Reflect.hasField(args, "clean_for_real") && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(args, "clean_for_real", 1206783050, true)) );
			object cost = global::CopyObject.copyObject<object>(global::haxe.root.Reflect.field(def, ( forReal ? "buy_cost" : "clean_cost" )));
			global::haxe.root.globals.context.market.buy(typeId, cost, global::mimevel.modules._Reason.Reason_Impl_.CreateCleanObstacle(typeId), new global::haxe.lang.Null<bool>(true, true));
			if (( map.stateDef(typeId, 1) == null ))
			{
				map.items.removeItem(itemId);
				return ;
			}
			
			map.changeMapItemState(itemId, 1, time, default(global::haxe.lang.Null<double>), default(global::haxe.lang.Null<double>), default(global::haxe.lang.Null<bool>));
		}
		
		
	}
}
