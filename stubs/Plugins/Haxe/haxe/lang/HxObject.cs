// Stand-in for the Haxe standard library for C#: base of the generated Haxe classes; members their __hx_* switches leave out are found by name.
namespace haxe.lang
{
	public class HxObject : IHxObject
	{
		public virtual object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			object value;
			if (Runtime.slowGetField(this, field, out value))
			{
				return value;
			}
			if (isCheck)
			{
				return Runtime.undefined;
			}
			if (throwErrors)
			{
				throw HaxeException.wrap("Field not found: " + field);
			}
			return null;
		}

		public virtual double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			return Runtime.toDouble(this.__hx_getField(field, hash, throwErrors, false, handleProperties));
		}

		public virtual object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			if (Runtime.slowSetField(this, field, value))
			{
				return value;
			}
			throw HaxeException.wrap("Cannot access field for writing: " + field);
		}

		public virtual double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			this.__hx_setField(field, hash, value, handleProperties);
			return value;
		}

		public virtual object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			object result;
			if (Runtime.slowCallField(this, field, dynargs, out result))
			{
				return result;
			}
			Function fn = this.__hx_getField(field, hash, true, false, false) as Function;
			if (fn == null)
			{
				throw HaxeException.wrap("Field is not a function: " + field);
			}
			return fn.__hx_invokeDynamic(dynargs);
		}

		public virtual void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
		}
	}
}
