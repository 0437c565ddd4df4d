// Tokens module: the token queries' target (the tokens held, tokens.<dragon type> = [token ids]); no command calls into it.
namespace mimevel.modules
{
	/// <summary>
	/// Keeps no state of its own: each query reads the map, storage and definitions from
	/// globals.context at the time of the call.
	/// </summary>
	public class Tokens : global::haxe.lang.HxObject
	{
		public Tokens(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Tokens()
		{
		}
		
		
		/// <summary>
		/// How many of the tokens held would be lost by selling one item of the type: those with a map_item
		/// condition (dragon_tokens.token_conditions) on it that one item fewer no longer meets.
		/// </summary>
		public virtual int getTokensLostOnSellMapItem(string typeId)
		{
			// Item count left after selling one. For 3 items left is 2, so a condition with count
			// 3 fails and its token is lost, while count 2 still holds; with no items of the type
			// left is -1, so any count of 0 or more fails.
			int left = ( global::haxe.root.globals.context.map.items.getItemsByType(typeId).length - 1 );
			object held = global::haxe.root.globals.context.storage.getProperty("tokens", false);
			// A missing tokens property gives an empty dragon list, so the result is 0.
			global::haxe.root.Array<object> dragons = ( ( held == null ) ? new global::haxe.root.Array<object>() : global::haxe.root.Reflect.fields(held) );
			int lost = 0;
			int i = 0;
			while (( i < dragons.length ))
			{
				// Each dragon's entry is cast to an array of token ids; a token listed under two
				// dragons is checked, and can be counted, once per listing.
				global::haxe.root.Array<object> tokenIds = ((global::haxe.root.Array<object>) (global::haxe.root.Reflect.field(held, global::haxe.lang.Runtime.toString(dragons[i]))) );
				i++;
				int j = 0;
				while (( j < tokenIds.length ))
				{
					object conditions = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"dragon_tokens", "tokens", "tokens", global::haxe.lang.Runtime.toString(tokenIds[j]), "conditions_id"}));
					j++;
					int k = 0;
					// A token with no conditions_id list is never counted.
					while (( ( conditions != null ) && ( k < ((global::haxe.root.Array<object>) (conditions) ).length ) ))
					{
						object condition = global::haxe.root.globals.context.defs.searchProperty(new global::haxe.root.Array<object>(new object[]{"dragon_tokens", "token_conditions", global::haxe.lang.Runtime.toString(((global::haxe.root.Array<object>) (conditions) )[k])}));
						k++;
						// Only map_item conditions on this exact type are compared, and count is
						// the number of items the condition needs.
						if (( ( condition != null ) && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(condition, "type")), "map_item") && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(condition, "target_id")), typeId) && ( left < global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(condition, "count")) ) ))
						{
							// The break stops at the first failing condition, so a token is
							// counted at most once however many of its conditions fail.
							lost++;
							break;
						}
					}
				}
			}
			
			return lost;
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1338928714:
				{
					return new global::haxe.lang.Closure(this, "getTokensLostOnSellMapItem", 1338928714);
				}
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1338928714:
				{
					// The dynamic call converts its first argument to a string before querying.
					return this.getTokensLostOnSellMapItem(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
		}
		
		
	}
}
