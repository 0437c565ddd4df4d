// ItemsStorage module: ids for the entries of player.item_storage.items.
namespace mimevel.modules
{
	public class ItemsStorage : global::haxe.lang.HxObject
	{
		public ItemsStorage(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ItemsStorage()
		{
		}
		
		
		/// <summary>
		/// The next free id, one past player.item_storage.last_id, which it then becomes.
		/// </summary>
		public virtual int incremenId()
		{
			int id = ( ((int) (global::mimevel.modules.Player.amountAt("player.item_storage.last_id")) ) + 1 );
			global::haxe.root.globals.context.storage.set_property("player.item_storage.last_id", id);
			return id;
		}
		
		
	}
}
