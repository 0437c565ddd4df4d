// Stand-in for the Haxe-generated top-level Pair: the generic class behind the non-generic view in src/haxe/root/Pair.cs.
namespace haxe.root
{
	public class Pair<K, V> : haxe.lang.HxObject, global::haxe.root.Pair
	{
		public K key;

		public V value;

		public Pair(K key, V value)
		{
			this.key = key;
			this.value = value;
		}

		public object Pair_cast<K_c, V_c>()
		{
			if (typeof(K_c) == typeof(K) && typeof(V_c) == typeof(V))
			{
				return this;
			}
			return new Pair<K_c, V_c>(haxe.lang.Runtime.genericCast<K_c>(this.key), haxe.lang.Runtime.genericCast<V_c>(this.value));
		}
	}
}
