// Market module: paying for purchases and pricing what the player lacks.
namespace mimevel.modules
{
	public class Market : global::haxe.lang.HxObject
	{
		public Market(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Market()
		{
		}
		
		
		/// <summary>
		/// Takes cost from the player's balances; throws not_enough_resources when they fall short.
		/// </summary>
		public virtual void buy(string item, object cost, global::haxe.root.Array<object> reason, global::haxe.lang.Null<bool> check)
		{
			global::haxe.root.globals.context.player.change_resource_balance(cost, false, reason, null, check);
		}
		
		
		/// <summary>
		/// The part of cost the player does not have, in the same shape as cost; amounts the player
		/// covers are left out.
		/// </summary>
		public virtual object calculateMissingResources(object cost)
		{
			object missing = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			if (( cost == null ))
			{
				return missing;
			}
			
			global::haxe.root.Array<object> names = global::haxe.root.Reflect.fields(cost);
			int i = 0;
			while (( i < names.length ))
			{
				string name = global::haxe.lang.Runtime.toString(names[i]);
				i++;
				object amount = global::haxe.root.Reflect.field(cost, name);
				if (string.Equals(name, "resources"))
				{
					object missingResources = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					global::haxe.root.Array<object> inner = global::haxe.root.Reflect.fields(amount);
					int j = 0;
					while (( j < inner.length ))
					{
						string resource = global::haxe.lang.Runtime.toString(inner[j]);
						j++;
						double lack = ( global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(amount, resource)) - global::mimevel.modules.Player.amountAt(global::haxe.lang.Runtime.concat("player.resources.", resource)) );
						if (( lack > 0 ))
						{
							global::haxe.root.Reflect.setField(missingResources, resource, global::mimevel.modules.Player.number(lack));
						}
					}
					
					if (( global::haxe.root.Reflect.fields(missingResources).length > 0 ))
					{
						global::haxe.root.Reflect.setField(missing, name, missingResources);
					}
				}
				else
				{
					double lack1 = ( global::haxe.lang.Runtime.toDouble(amount) - global::mimevel.modules.Player.amountAt(global::haxe.lang.Runtime.concat("player.", name)) );
					if (( lack1 > 0 ))
					{
						global::haxe.root.Reflect.setField(missing, name, global::mimevel.modules.Player.number(lack1));
					}
				}
			}
			
			return missing;
		}
		
		
		/// <summary>
		/// Each amount times its real_balance rate from exchange_rate_table (real_balance itself
		/// counts one for one; an amount with no rate costs nothing), rounded up.
		/// </summary>
		public virtual double calculateResourcesRealBalanceCost(object resources)
		{
			double total = 0.0;
			global::haxe.root.Array<object> names = global::haxe.root.Reflect.fields(resources);
			int i = 0;
			while (( i < names.length ))
			{
				string name = global::haxe.lang.Runtime.toString(names[i]);
				i++;
				object amount = global::haxe.root.Reflect.field(resources, name);
				if (string.Equals(name, "resources"))
				{
					total += this.calculateResourcesRealBalanceCost(amount);
				}
				else if (string.Equals(name, "real_balance"))
				{
					total += global::haxe.lang.Runtime.toDouble(amount);
				}
				else
				{
					object rate = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"exchange_rate_table", name}));
					total += ( global::haxe.lang.Runtime.toDouble(amount) * ( (rate == null) ? 0.0 : global::haxe.lang.Runtime.toDouble(rate) ) );
				}
			}
			
			return global::System.Math.Ceiling(total);
		}
		
		
	}
}
