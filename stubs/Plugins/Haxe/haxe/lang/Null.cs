// Stand-in for the Haxe standard library for C#: a nullable basic value (Haxe's Null<Int>, Null<Bool>...).
namespace haxe.lang
{
	public struct Null<T>
	{
		public readonly T value;

		public readonly bool hasValue;

		public Null(T v, bool hasValue)
		{
			this.value = v;
			this.hasValue = hasValue && v != null;
		}

		public static Null<D> ofDynamic<D>(object obj)
		{
			if (obj == null)
			{
				return default(Null<D>);
			}
			return new Null<D>(Runtime.genericCast<D>(obj), true);
		}

		public object toDynamic()
		{
			return this.hasValue ? (object) this.value : null;
		}
	}
}
