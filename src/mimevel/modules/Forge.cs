// Forge module: the armour and amulet store (forge.items, limited
// by forge.capacity in the definitions).
namespace mimevel.modules
{
	public class Forge : global::haxe.lang.HxObject
	{
		public Forge(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Forge()
		{
		}
		
		
		public virtual bool hasFreeStorageSpace()
		{
			object capacity = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"forge", "capacity"}));
			object items = global::haxe.root.globals.context.storage.getProperty("forge.items", false);
			int count = ( (items == null) ? 0 : global::haxe.root.Reflect.fields(items).length );
			return ( ( capacity == null ) || ( count < global::haxe.lang.Runtime.toInt(capacity) ) );
		}
		
		
		/// <summary>
		/// Adds forge.items.&lt;id&gt; = {item_type, type_id, level: 0, xp: 0} under the next id
		/// (forge.last_id) and returns the id.
		/// </summary>
		public virtual int createForgeItem(string item_type, string type_id, global::haxe.lang.Null<bool> equipped)
		{
			int id = ( ((int) (global::mimevel.modules.Player.amountAt("forge.last_id")) ) + 1 );
			global::haxe.root.globals.context.storage.set_property("forge.last_id", id);
			global::haxe.root.globals.context.storage.set_property(global::haxe.lang.Runtime.concat("forge.items.", global::haxe.lang.Runtime.toString(id)), global::mimevel.core.DataStorage.record(new object[]{"item_type", item_type, "type_id", type_id, "xp", ((double) (0) ), "level", ((double) (0) )}));
			return id;
		}
		
		
	}
}
