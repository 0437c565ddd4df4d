// Resources module: the player's stored resources, their storage
// capacity, their sell value and the deferred reward.
namespace mimevel.modules
{
	public class Resources : global::haxe.lang.HxObject
	{
		public Resources(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Resources()
		{
		}
		
		
		/// <summary>
		/// A copy of player.resources (resource name to count); an empty object when there is none.
		/// </summary>
		public virtual object getResources()
		{
			object stored = global::haxe.root.globals.context.storage.getProperty("player.resources", true);
			return ( (stored == null) ? new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}) : stored );
		}
		
		
		/// <summary>
		/// capacity of common_data.resource_storage_levels at the player's resource_storage_level
		/// (0 when unset); the last level when the stored one is past the list.
		/// </summary>
		public virtual int getResourceStorageCapacity()
		{
			global::haxe.root.Array<object> levels = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"common_data", "resource_storage_levels"})))))) );
			int level = ((int) (global::mimevel.modules.Player.amountAt("player.resource_storage_level")) );
			if (( level >= levels.length ))
			{
				level = ( levels.length - 1 );
			}
			
			return global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(levels[level], "capacity", 1136329018, true));
		}
		
		
		public virtual int calculateResourceCount(object resources)
		{
			int count = 0;
			if (( resources == null ))
			{
				return count;
			}
			
			global::haxe.root.Array<object> names = global::haxe.root.Reflect.fields(resources);
			int i = 0;
			while (( i < names.length ))
			{
				count += global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(resources, global::haxe.lang.Runtime.toString(names[i])));
				i++;
			}
			
			return count;
		}
		
		
		/// <summary>
		/// {game_balance: the sum of count times resources.&lt;name&gt;.sell_cost}.
		/// </summary>
		public virtual object calculateResourceSellCost(object resources)
		{
			double total = 0.0;
			if (( resources != null ))
			{
				global::haxe.root.Array<object> names = global::haxe.root.Reflect.fields(resources);
				int i = 0;
				while (( i < names.length ))
				{
					string name = global::haxe.lang.Runtime.toString(names[i]);
					i++;
					object sellCost = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"resources", name, "sell_cost"}));
					total += ( global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(resources, name)) * ( (sellCost == null) ? 0.0 : global::haxe.lang.Runtime.toDouble(sellCost) ) );
				}
			}
			
			return global::mimevel.core.DataStorage.record(new object[]{"game_balance", ((double) (total) )});
		}
		
		
		/// <summary>
		/// Adds the resources to player.resources, without touching the plain balances.
		/// </summary>
		public virtual void addResources(object resources, global::haxe.root.Array<object> reason, global::haxe.lang.Null<int> item_id, global::haxe.lang.Null<bool> check)
		{
			object payment = global::mimevel.core.DataStorage.record(new object[]{"resources", resources});
			global::haxe.root.globals.context.player.change_resource_balance(payment, true, reason, item_id, check);
		}
		
		
		/// <summary>
		/// The resources kept at player.deferred_reward (those that did not fit the storage) are
		/// sold for their sell cost, and the deferred reward is cleared.
		/// </summary>
		public virtual void sellDeferredReward()
		{
			object deferred = global::haxe.root.globals.context.storage.getProperty("player.deferred_reward", true);
			if (( deferred == null ))
			{
				throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error("No deferred reward", "deferred_reward_not_found"));
			}
			
			global::haxe.root.globals.context.player.change_resource_balance(this.calculateResourceSellCost(deferred), true, null, null, new global::haxe.lang.Null<bool>(true, true));
			global::haxe.root.globals.context.storage.set_property("player.deferred_reward", null);
		}
		
		
	}
}
