// Stand-in for the Haxe-generated top-level PairIterator: the generic class behind the non-generic view in src/haxe/root/Pair.cs.
namespace haxe.root
{
	/// <summary>
	/// Walks the fields of a dynamic object as key/value pairs.
	/// </summary>
	public class PairIterator<K, V> : haxe.lang.HxObject, global::haxe.root.PairIterator
	{
		object map;

		global::haxe.root.Array<object> keys;

		int index;

		public PairIterator(object map)
		{
			this.map = map;
			this.keys = Reflect.fields(map);
		}

		public object PairIterator_cast<K_c, V_c>()
		{
			if (typeof(K_c) == typeof(K) && typeof(V_c) == typeof(V))
			{
				return this;
			}
			return new PairIterator<K_c, V_c>(this.map) { index = this.index };
		}

		public bool hasNext()
		{
			return this.index < this.keys.length;
		}

		public Pair<K, V> next()
		{
			object key = this.keys[this.index++];
			return new Pair<K, V>(haxe.lang.Runtime.genericCast<K>(key), haxe.lang.Runtime.genericCast<V>(Reflect.field(this.map, haxe.lang.Runtime.toString(key))));
		}
	}
}
