// Stand-in for the Haxe standard library for C#: Haxe's Type (kinds of values, classes by name).
namespace haxe.root
{
	public static class Type
	{
		public static global::haxe.root.ValueType @typeof(object v)
		{
			if (v == null)
			{
				return ValueType.TNull;
			}
			if (v is bool)
			{
				return ValueType.TBool;
			}
			if (haxe.lang.Runtime.isNumber(v))
			{
				return haxe.lang.Runtime.isInt(v) ? ValueType.TInt : ValueType.TFloat;
			}
			if (v is haxe.lang.DynamicObject || v is System.Type)
			{
				return ValueType.TObject;
			}
			if (v is haxe.lang.Function || v is System.Delegate)
			{
				return ValueType.TFunction;
			}
			if (v is haxe.lang.ParamEnum || v is System.Enum)
			{
				return ValueType.TEnum(v.GetType());
			}
			return ValueType.TClass(v.GetType());
		}

		/// <summary>
		/// A dotted Haxe class path names the C# class of the same name; a name without a
		/// package is looked up in haxe.root. Null when there is no such class.
		/// </summary>
		public static System.Type resolveClass(string name)
		{
			System.Reflection.Assembly asm = typeof(Type).Assembly;
			System.Type t = asm.GetType(name) ?? (name.IndexOf('.') < 0 ? asm.GetType("haxe.root." + name) : null);
			return t != null && t.IsClass ? t : null;
		}

		public static T createInstance<T>(System.Type cl, global::haxe.root.Array<object> args)
		{
			object[] values = new object[args.length];
			System.Array.Copy(args.__a, values, args.length);
			return (T) System.Activator.CreateInstance(cl, values);
		}
	}
}
