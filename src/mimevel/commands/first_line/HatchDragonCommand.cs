// HatchDragonCommand: hatches an egg whose time is over into a baby dragon living in a habitat (args item_id, location_id, name, time).
namespace mimevel.commands.first_line
{
	public class HatchDragonCommand : global::haxe.lang.HxObject, global::mimevel.core.ICommand<object>, global::haxe.lang.IHxObject, global::mimevel.core.ICommand, global::haxe.lang.IGenericObject
	{
		public HatchDragonCommand(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public HatchDragonCommand()
		{
		}
		
		
		public virtual object mimevel_core_ICommand_cast<T_c>()
		{
			return this;
		}
		
		
		/// <summary>
		/// The egg leaves its place (map.items or map.dragons) and the dragon, with the same id, goes to map.dragons as
		/// {item_id, type_id, name, location_id, feed_counter: 0, state: a baby's (2)}; it stays in the type index. It
		/// leaves the dragons list of the egg's place for the habitat's.
		/// </summary>
		public virtual void execute(object args)
		{
			int eggId = ((int) (global::haxe.lang.Runtime.getField_f(args, "item_id", 1602280135, true)) );
			int habitatId = ((int) (global::haxe.lang.Runtime.getField_f(args, "location_id", 54727397, true)) );
			double time = global::haxe.lang.Runtime.getField_f(args, "time", 1291635725, true);
			global::mimevel.modules.Map map = global::haxe.root.globals.context.map;
			global::mimevel.core.DataStorage storage = global::haxe.root.globals.context.storage;
			string eggPath = map.itemPath(eggId);
			object egg = storage.getProperty(eggPath, false);
			if (( ( egg == null ) || ! (global::mimevel.modules.Dragons.isDragonType(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(egg, "type_id", 2027188096, true)))) ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Egg not found ", global::haxe.lang.Runtime.toString(eggId)), "item_not_found"));
			}
			
			if ( ! (map.isStateFinished(eggId, time)))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Egg is not ready ", global::haxe.lang.Runtime.toString(eggId)), "state_not_finished"));
			}
			
			map.checkItemExists(habitatId);
			object dragon = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Reflect.setField(dragon, "item_id", eggId);
			global::haxe.root.Reflect.setField(dragon, "type_id", global::haxe.lang.Runtime.getField(egg, "type_id", 2027188096, true));
			global::haxe.root.Reflect.setField(dragon, "name", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "name", 1224700491, true)));
			global::haxe.root.Reflect.setField(dragon, "location_id", habitatId);
			global::haxe.root.Reflect.setField(dragon, "feed_counter", 0);
			global::haxe.root.Reflect.setField(dragon, "state", global::mimevel.core.DataStorage.record(new object[]{"start_time", ((double) (time) ), "duration", ((double) (map.stateDuration(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(egg, "type_id", 2027188096, true)), 2)) ), "state_id", ((double) (2) )}));
			storage.set_property(eggPath, null);
			storage.set_property(global::mimevel.modules.Dragons.path(eggId), dragon);
			map.listDragon(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(egg, "location_id", 54727397, true)), eggId, false);
			map.listDragon(habitatId, eggId, true);
		}
		
		
	}
}
