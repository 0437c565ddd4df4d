// Stand-in for the Haxe standard library for C#: Haxe's IntMap, an open-addressing hash table with int keys.
namespace haxe.ds
{
	public class IntMap<T> : haxe.lang.HxObject, global::haxe.ds.IntMap
	{
		int[] keys;

		T[] vals;

		bool[] used;

		int size;

		public IntMap()
		{
			this.resize(8);
		}

		public object haxe_ds_IntMap_cast<T_c>()
		{
			if (typeof(T_c) == typeof(T))
			{
				return this;
			}
			IntMap<T_c> copy = new IntMap<T_c>();
			for (int i = 0; i < this.used.Length; i++)
			{
				if (this.used[i])
				{
					copy.set(this.keys[i], haxe.lang.Runtime.genericCast<T_c>(this.vals[i]));
				}
			}
			return copy;
		}

		public object haxe_IMap_cast<K_c, V_c>()
		{
			return this.haxe_ds_IntMap_cast<V_c>();
		}

		/// <summary>
		/// Rehashes into at least newNBuckets buckets (a power of two that keeps the table under
		/// three quarters full).
		/// </summary>
		public void resize(int newNBuckets)
		{
			int n = 4;
			while (n < newNBuckets || n * 3 < (this.size + 1) * 4)
			{
				n <<= 1;
			}
			int[] oldKeys = this.keys;
			T[] oldVals = this.vals;
			bool[] oldUsed = this.used;
			this.keys = new int[n];
			this.vals = new T[n];
			this.used = new bool[n];
			this.size = 0;
			for (int i = 0; oldUsed != null && i < oldUsed.Length; i++)
			{
				if (oldUsed[i])
				{
					this.set(oldKeys[i], oldVals[i]);
				}
			}
		}

		int bucket(int key)
		{
			return unchecked(key * -1640531535) >> 3 & (this.used.Length - 1);
		}

		/// <summary>
		/// The bucket that holds key, or -1.
		/// </summary>
		public int lookup(int key)
		{
			int mask = this.used.Length - 1;
			for (int i = this.bucket(key); this.used[i]; i = (i + 1) & mask)
			{
				if (this.keys[i] == key)
				{
					return i;
				}
			}
			return -1;
		}

		public bool exists(int key)
		{
			return this.lookup(key) != -1;
		}

		public void set(int key, T value)
		{
			int i = this.lookup(key);
			if (i == -1)
			{
				if ((this.size + 1) * 4 > this.used.Length * 3)
				{
					this.resize(this.used.Length * 2);
				}
				int mask = this.used.Length - 1;
				for (i = this.bucket(key); this.used[i]; i = (i + 1) & mask)
				{
				}
				this.used[i] = true;
				this.keys[i] = key;
				this.size++;
			}
			this.vals[i] = value;
		}

		public haxe.lang.Null<T> @get(int key)
		{
			int i = this.lookup(key);
			return i == -1 ? default(haxe.lang.Null<T>) : new haxe.lang.Null<T>(this.vals[i], true);
		}
	}
}
