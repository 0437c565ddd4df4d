// Stand-in for the Haxe standard library for C#: an anonymous Haxe object, its fields kept sorted by name hash.
namespace haxe.lang
{
	public class DynamicObject : HxObject
	{
		int[] _hashes;

		object[] _values;

		int _length;

		/// <summary>
		/// Float fields are boxed into the same sorted arrays as the other fields here, unlike the
		/// Haxe library, which keeps them in separate float arrays.
		/// </summary>
		public DynamicObject(int[] hashes, object[] values, int[] fHashes, double[] fValues)
		{
			this._hashes = new int[hashes.Length + fHashes.Length + 2];
			this._values = new object[this._hashes.Length];
			for (int i = 0; i < hashes.Length; i++)
			{
				this.put(hashes[i], values[i]);
			}
			for (int i = 0; i < fHashes.Length; i++)
			{
				this.put(fHashes[i], fValues[i]);
			}
		}

		int find(int hash)
		{
			return System.Array.BinarySearch(this._hashes, 0, this._length, hash);
		}

		void put(int hash, object value)
		{
			int i = this.find(hash);
			if (i >= 0)
			{
				this._values[i] = value;
				return;
			}
			i = ~i;
			if (this._length == this._hashes.Length)
			{
				System.Array.Resize(ref this._hashes, this._length * 2 + 4);
				System.Array.Resize(ref this._values, this._hashes.Length);
			}
			System.Array.Copy(this._hashes, i, this._hashes, i + 1, this._length - i);
			System.Array.Copy(this._values, i, this._values, i + 1, this._length - i);
			this._hashes[i] = hash;
			this._values[i] = value;
			this._length++;
		}

		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			int i = this.find(hash);
			if (i >= 0)
			{
				return this._values[i];
			}
			return isCheck ? Runtime.undefined : null;
		}

		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			int i = this.find(hash);
			return i >= 0 ? Runtime.toDouble(this._values[i]) : 0.0;
		}

		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			if (field != null)
			{
				FieldLookup.register(hash, field);
			}
			this.put(hash, value);
			return value;
		}

		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			this.__hx_setField(field, hash, value, handleProperties);
			return value;
		}

		public bool __hx_deleteField(string field, int hash)
		{
			int i = this.find(hash);
			if (i < 0)
			{
				return false;
			}
			this._length--;
			System.Array.Copy(this._hashes, i + 1, this._hashes, i, this._length - i);
			System.Array.Copy(this._values, i + 1, this._values, i, this._length - i);
			this._values[this._length] = null;
			return true;
		}

		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			Function fn = this.__hx_getField(field, hash, false, false, false) as Function;
			if (fn == null)
			{
				throw HaxeException.wrap("Field is not a function: " + field);
			}
			return fn.__hx_invokeDynamic(dynargs);
		}

		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			for (int i = 0; i < this._length; i++)
			{
				baseArr.push(FieldLookup.unhash(this._hashes[i]));
			}
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("{ ");
			for (int i = 0; i < this._length; i++)
			{
				sb.Append(i > 0 ? ", " : "").Append(FieldLookup.unhash(this._hashes[i])).Append(" : ").Append(global::haxe.root.Std.@string(this._values[i]));
			}
			return sb.Append(" }").ToString();
		}
	}
}
