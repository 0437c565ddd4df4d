// DynamicMapBase_Impl_: the keys of a dynamic object used as a map, in a fixed order.
namespace haxe.root._DynamicMapBase
{
	public class DynamicMapBase_Impl_
	{
		/// <summary>
		/// Keys that are whole numbers come first in numeric order ("2" before "10"), then the
		/// other keys in ordinal order. A null map has no keys.
		/// </summary>
		public static global::haxe.root.Array<object> orderedKeys<K, V>(object map)
		{
			global::System.Collections.Generic.List<string> keys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.keysOf(map);
			keys.Sort(global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.compareKeys);
			return global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.toArray(keys);
		}
		
		
		/// <summary>
		/// The whole-number keys only, highest first, as strings.
		/// </summary>
		public static global::haxe.root.Array<object> orderedDescendingIntKeys<K, V>(object map)
		{
			global::System.Collections.Generic.List<string> keys = global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.keysOf(map);
			keys.RemoveAll(delegate (string k) { long n; return ! (long.TryParse(k, out n)); });
			keys.Sort(delegate (string a, string b) { return long.Parse(b).CompareTo(long.Parse(a)); });
			return global::haxe.root._DynamicMapBase.DynamicMapBase_Impl_.toArray(keys);
		}
		
		
		public static global::System.Collections.Generic.List<string> keysOf(object map)
		{
			global::System.Collections.Generic.List<string> keys = new global::System.Collections.Generic.List<string>();
			if (( map == null ))
			{
				return keys;
			}
			
			global::haxe.root.Array<object> fields = global::haxe.root.Reflect.fields(map);
			int i = 0;
			while (( i < fields.length ))
			{
				keys.Add(global::haxe.lang.Runtime.toString(fields[i]));
				i++;
			}
			
			return keys;
		}
		
		
		public static int compareKeys(string a, string b)
		{
			long na;
			long nb;
			bool aIsInt = long.TryParse(a, out na);
			bool bIsInt = long.TryParse(b, out nb);
			if (( aIsInt && bIsInt ))
			{
				return na.CompareTo(nb);
			}
			
			if (( aIsInt != bIsInt ))
			{
				return ( aIsInt ? -1 : 1 );
			}
			
			return string.CompareOrdinal(a, b);
		}
		
		
		public static global::haxe.root.Array<object> toArray(global::System.Collections.Generic.List<string> keys)
		{
			global::haxe.root.Array<object> result = new global::haxe.root.Array<object>();
			foreach (string key in keys)
			{
				result.push(key);
			}
			
			return result;
		}
		
		
	}
}
