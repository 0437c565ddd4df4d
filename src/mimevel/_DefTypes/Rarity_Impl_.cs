/*
 * Defines eight rarity names as strings and ranks them by position in order, from Common lowest to
 * Mythical highest; gt, gte, lt and lte compare two names by those positions.
 */
using System;
using haxe.lang;
namespace mimevel._DefTypes
{
	public sealed class Rarity_Impl_
	{
		static Rarity_Impl_()
		{
			unchecked
			{
				global::mimevel._DefTypes.Rarity_Impl_.Common = "common";
				global::mimevel._DefTypes.Rarity_Impl_.Uncommon = "uncommon";
				global::mimevel._DefTypes.Rarity_Impl_.Rare = "rare";
				global::mimevel._DefTypes.Rarity_Impl_.Magnificent = "magnificent";
				global::mimevel._DefTypes.Rarity_Impl_.Unique = "unique";
				global::mimevel._DefTypes.Rarity_Impl_.Epic = "epic";
				global::mimevel._DefTypes.Rarity_Impl_.Legendary = "legendary";
				global::mimevel._DefTypes.Rarity_Impl_.Mythical = "mythical";
				// Rank comes only from this array's order, so inserting a tier here shifts the
				// rank of every tier after it.
				global::mimevel._DefTypes.Rarity_Impl_.order = new global::haxe.root.Array<object>(new object[]{global::mimevel._DefTypes.Rarity_Impl_.Common, global::mimevel._DefTypes.Rarity_Impl_.Uncommon, global::mimevel._DefTypes.Rarity_Impl_.Rare, global::mimevel._DefTypes.Rarity_Impl_.Magnificent, global::mimevel._DefTypes.Rarity_Impl_.Unique, global::mimevel._DefTypes.Rarity_Impl_.Epic, global::mimevel._DefTypes.Rarity_Impl_.Legendary, global::mimevel._DefTypes.Rarity_Impl_.Mythical});
			}
		}
		
		
		public static string Common;
		
		public static string Uncommon;
		
		public static string Rare;
		
		public static string Magnificent;
		
		public static string Unique;
		
		public static string Epic;
		
		public static string Legendary;
		
		public static string Mythical;
		
		public static global::haxe.root.Array<object> order;
		
		/// <summary>
		/// A name missing from order gets index -1 and ranks below Common. For example, gt("rare",
		/// "common") compares 2 &gt; 0 and is true, while gt("foo", "common") compares -1 &gt; 0
		/// and is false.
		/// </summary>
		public static bool gt(string a, string b)
		{
			unchecked
			{
				return ( global::mimevel._DefTypes.Rarity_Impl_.order.indexOf(a, default(global::haxe.lang.Null<int>)) > global::mimevel._DefTypes.Rarity_Impl_.order.indexOf(b, default(global::haxe.lang.Null<int>)) );
			}
		}
		
		
		/// <summary>
		/// Two names that are both missing get -1, so gte and lte treat them as equal.
		/// </summary>
		public static bool gte(string a, string b)
		{
			unchecked
			{
				return ( global::mimevel._DefTypes.Rarity_Impl_.order.indexOf(a, default(global::haxe.lang.Null<int>)) >= global::mimevel._DefTypes.Rarity_Impl_.order.indexOf(b, default(global::haxe.lang.Null<int>)) );
			}
		}
		
		
		public static bool lt(string a, string b)
		{
			unchecked
			{
				return ( global::mimevel._DefTypes.Rarity_Impl_.order.indexOf(a, default(global::haxe.lang.Null<int>)) < global::mimevel._DefTypes.Rarity_Impl_.order.indexOf(b, default(global::haxe.lang.Null<int>)) );
			}
		}
		
		
		public static bool lte(string a, string b)
		{
			unchecked
			{
				return ( global::mimevel._DefTypes.Rarity_Impl_.order.indexOf(a, default(global::haxe.lang.Null<int>)) <= global::mimevel._DefTypes.Rarity_Impl_.order.indexOf(b, default(global::haxe.lang.Null<int>)) );
			}
		}
		
	}
}
