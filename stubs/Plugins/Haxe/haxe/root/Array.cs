// Stand-in for the Haxe standard library for C#: Haxe's Array, the generic class and its non-generic view.
namespace haxe.root
{
	[haxe.lang.GenericInterface(typeof(global::haxe.root.Array<object>))]
	public interface Array : haxe.lang.IHxObject, haxe.lang.IGenericObject
	{
		object Array_cast<T_c>();

		object this[int key] { get; set; }
	}

	public class Array<T> : haxe.lang.HxObject, global::haxe.root.Array
	{
		public T[] __a;

		public int length;

		public Array(T[] native)
		{
			this.__a = native;
			this.length = native.Length;
		}

		public Array() : this(new T[0])
		{
		}

		public static object __hx_cast<T_c_c>(global::haxe.root.Array me)
		{
			return me != null ? me.Array_cast<T_c_c>() : null;
		}

		public object Array_cast<T_c>()
		{
			if (typeof(T_c) == typeof(T))
			{
				return this;
			}
			T_c[] copy = new T_c[this.length];
			for (int i = 0; i < this.length; i++)
			{
				copy[i] = haxe.lang.Runtime.genericCast<T_c>(this.__a[i]);
			}
			return new Array<T_c>(copy);
		}

		public T this[int key]
		{
			get
			{
				return key >= 0 && key < this.length ? this.__a[key] : default(T);
			}
			set
			{
				if (key >= this.__a.Length)
				{
					System.Array.Resize(ref this.__a, System.Math.Max(key + 1, this.__a.Length * 2));
				}
				this.__a[key] = value;
				if (key >= this.length)
				{
					this.length = key + 1;
				}
			}
		}

		object global::haxe.root.Array.this[int key]
		{
			get { return this[key]; }
			set { this[key] = haxe.lang.Runtime.genericCast<T>(value); }
		}

		public int push(T x)
		{
			this[this.length] = x;
			return this.length;
		}

		public haxe.lang.Null<T> pop()
		{
			if (this.length == 0)
			{
				return default(haxe.lang.Null<T>);
			}
			T x = this.__a[--this.length];
			this.__a[this.length] = default(T);
			return new haxe.lang.Null<T>(x, true);
		}

		public haxe.lang.Null<T> shift()
		{
			if (this.length == 0)
			{
				return default(haxe.lang.Null<T>);
			}
			T x = this.__a[0];
			this.length--;
			System.Array.Copy(this.__a, 1, this.__a, 0, this.length);
			this.__a[this.length] = default(T);
			return new haxe.lang.Null<T>(x, true);
		}

		public int indexOf(T x, haxe.lang.Null<int> fromIndex)
		{
			int i = fromIndex.hasValue ? fromIndex.value : 0;
			if (i < 0)
			{
				i = System.Math.Max(0, i + this.length);
			}
			for (; i < this.length; i++)
			{
				if (haxe.lang.Runtime.eq(this.__a[i], x))
				{
					return i;
				}
			}
			return -1;
		}

		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			// 520590566 is "length"
			return hash == 520590566 ? this.length : base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}

		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			return hash == 520590566 ? this.length : base.__hx_getField_f(field, hash, throwErrors, handleProperties);
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
			for (int i = 0; i < this.length; i++)
			{
				sb.Append(i > 0 ? "," : "").Append(Std.@string(this.__a[i]));
			}
			return sb.Append(']').ToString();
		}
	}
}
