// Stand-in for the Haxe standard library for C#: the iterator over the keys of a Haxe StringMap.
namespace haxe.ds._StringMap
{
	public class StringMapKeyIterator<T> : haxe.lang.HxObject
	{
		readonly global::haxe.ds.StringMap<T> m;

		int i;

		public StringMapKeyIterator(global::haxe.ds.StringMap<T> m)
		{
			this.m = m;
		}

		public bool hasNext()
		{
			while (this.i < this.m.used.Length && !this.m.used[this.i])
			{
				this.i++;
			}
			return this.i < this.m.used.Length;
		}

		public string next()
		{
			return this.hasNext() ? this.m.keys[this.i++] : null;
		}
	}
}
