// Stand-in for the Haxe standard library for C#: Haxe's Reflect (fields of objects by name).
namespace haxe.root
{
	public static class Reflect
	{
		public static object field(object o, string field)
		{
			return haxe.lang.Runtime.getField(o, field, haxe.lang.FieldLookup.hash(field), false);
		}

		public static void setField(object o, string field, object value)
		{
			haxe.lang.Runtime.setField(o, field, haxe.lang.FieldLookup.hash(field), value);
		}

		public static bool hasField(object o, string field)
		{
			haxe.lang.IHxObject hx = o as haxe.lang.IHxObject;
			if (hx != null)
			{
				return hx.__hx_getField(field, haxe.lang.FieldLookup.hash(field), false, true, false) != haxe.lang.Runtime.undefined;
			}
			object value;
			return o != null && haxe.lang.Runtime.slowGetField(o, field, out value);
		}

		public static global::haxe.root.Array<object> fields(object o)
		{
			global::haxe.root.Array<object> ret = new global::haxe.root.Array<object>();
			haxe.lang.IHxObject hx = o as haxe.lang.IHxObject;
			if (hx != null)
			{
				hx.__hx_getFields(ret);
			}
			else if (o != null && !(o is string) && !(o is System.ValueType))
			{
				foreach (System.Reflection.FieldInfo f in o.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
				{
					ret.push(f.Name);
				}
			}
			return ret;
		}

		public static bool deleteField(object o, string field)
		{
			haxe.lang.DynamicObject dyn = o as haxe.lang.DynamicObject;
			return dyn != null && dyn.__hx_deleteField(field, haxe.lang.FieldLookup.hash(field));
		}

		public static object callMethod(object o, object func, global::haxe.root.Array args)
		{
			haxe.lang.Function fn = func as haxe.lang.Function;
			if (fn != null)
			{
				return fn.__hx_invokeDynamic(args);
			}
			System.Delegate d = func as System.Delegate;
			if (d != null)
			{
				int n = args == null ? 0 : (int) haxe.lang.Runtime.getField_f(args, "length", 520590566, false);
				object[] values = new object[n];
				for (int i = 0; i < n; i++)
				{
					values[i] = args[i];
				}
				return d.DynamicInvoke(values);
			}
			throw haxe.lang.HaxeException.wrap("Cannot call a value that is not a function");
		}
	}
}
