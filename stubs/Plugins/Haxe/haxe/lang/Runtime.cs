// Stand-in for the Haxe standard library for C#: dynamic field access, conversions and comparisons the generated code calls.
using System.Globalization;
using System.Reflection;

namespace haxe.lang
{
	public static class Runtime
	{
		sealed class Undefined
		{
			public override string ToString()
			{
				return "undefined";
			}
		}

		public static readonly object undefined = new Undefined();

		const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance;

		public static object getField(object obj, string field, int hash, bool throwErrors)
		{
			if (obj == null)
			{
				if (throwErrors)
				{
					throw new System.NullReferenceException("Cannot access field '" + field + "' of null");
				}
				return null;
			}
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_getField(field, hash, throwErrors, false, false);
			}
			object value;
			if (slowGetField(obj, field, out value))
			{
				return value;
			}
			if (throwErrors)
			{
				throw HaxeException.wrap("Field not found: " + field);
			}
			return null;
		}

		public static double getField_f(object obj, string field, int hash, bool throwErrors)
		{
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_getField_f(field, hash, throwErrors, false);
			}
			return toDouble(getField(obj, field, hash, throwErrors));
		}

		public static object setField(object obj, string field, int hash, object value)
		{
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_setField(field, hash, value, false);
			}
			if (obj == null)
			{
				throw new System.NullReferenceException("Cannot set field '" + field + "' of null");
			}
			if (!slowSetField(obj, field, value))
			{
				throw HaxeException.wrap("Cannot access field for writing: " + field);
			}
			return value;
		}

		public static double setField_f(object obj, string field, int hash, double value)
		{
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_setField_f(field, hash, value, false);
			}
			setField(obj, field, hash, value);
			return value;
		}

		public static object callField(object obj, string field, int hash, global::haxe.root.Array args)
		{
			IHxObject hx = obj as IHxObject;
			if (hx != null)
			{
				return hx.__hx_invokeField(field, hash, args);
			}
			if (obj == null)
			{
				throw new System.NullReferenceException("Cannot call field '" + field + "' of null");
			}
			object result;
			if (slowCallField(obj, field, args, out result))
			{
				return result;
			}
			return global::haxe.root.Reflect.callMethod(obj, getField(obj, field, hash, true), args);
		}

		// Dynamic access to members that have no hash switch: public fields, properties and methods by name.
		internal static bool slowGetField(object obj, string field, out object value)
		{
			System.Type t = obj as System.Type;
			BindingFlags flags = t != null ? BindingFlags.Public | BindingFlags.Static : Members;
			if (t == null)
			{
				t = obj.GetType();
			}
			FieldInfo f = t.GetField(field, flags);
			if (f != null)
			{
				value = f.GetValue(f.IsStatic ? null : obj);
				return true;
			}
			PropertyInfo p = t.GetProperty(field, flags);
			if (p != null && p.GetIndexParameters().Length == 0)
			{
				value = p.GetValue(obj is System.Type ? null : obj);
				return true;
			}
			foreach (MethodInfo m in t.GetMethods(flags))
			{
				if (m.Name == field && !m.IsGenericMethodDefinition)
				{
					value = new Closure(obj, field, FieldLookup.hash(field));
					return true;
				}
			}
			value = null;
			return false;
		}

		internal static bool slowSetField(object obj, string field, object value)
		{
			System.Type t = obj as System.Type;
			BindingFlags flags = t != null ? BindingFlags.Public | BindingFlags.Static : Members;
			if (t == null)
			{
				t = obj.GetType();
			}
			FieldInfo f = t.GetField(field, flags);
			if (f != null && !f.IsInitOnly)
			{
				f.SetValue(f.IsStatic ? null : obj, convert(value, f.FieldType));
				return true;
			}
			PropertyInfo p = t.GetProperty(field, flags);
			if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
			{
				p.SetValue(obj is System.Type ? null : obj, convert(value, p.PropertyType));
				return true;
			}
			return false;
		}

		internal static bool slowCallField(object obj, string field, global::haxe.root.Array args, out object result)
		{
			System.Type t = obj as System.Type;
			BindingFlags flags = t != null ? BindingFlags.Public | BindingFlags.Static : Members;
			if (t == null)
			{
				t = obj.GetType();
			}
			int count = args == null ? 0 : (int) getField_f(args, "length", 520590566, false);
			MethodInfo best = null;
			foreach (MethodInfo m in t.GetMethods(flags))
			{
				if (m.Name != field || m.IsGenericMethodDefinition)
				{
					continue;
				}
				int n = m.GetParameters().Length;
				if (n == count || (n > count && (best == null || n < best.GetParameters().Length)))
				{
					best = m;
					if (n == count)
					{
						break;
					}
				}
			}
			if (best == null)
			{
				result = null;
				return false;
			}
			ParameterInfo[] ps = best.GetParameters();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				values[i] = convert(i < count ? args[i] : null, ps[i].ParameterType);
			}
			try
			{
				result = best.Invoke(obj is System.Type ? null : obj, values);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result != null && result.GetType().IsGenericType && result.GetType().GetGenericTypeDefinition() == typeof(Null<>))
			{
				result = result.GetType().GetMethod("toDynamic").Invoke(result, null);
			}
			return true;
		}

		// Turns a dynamic value into a value of the given .NET type, as a typed Haxe variable would hold it.
		internal static object convert(object value, System.Type type)
		{
			if (type == typeof(object) || (value != null && type.IsInstanceOfType(value)))
			{
				return value;
			}
			if (type == typeof(int))
			{
				return toInt(value);
			}
			if (type == typeof(double))
			{
				return toDouble(value);
			}
			if (type == typeof(bool))
			{
				return toBool(value);
			}
			if (type == typeof(string))
			{
				return toString(value);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Null<>))
			{
				return typeof(Null<object>).GetMethod("ofDynamic").MakeGenericMethod(type.GetGenericArguments()).Invoke(null, new object[] { value });
			}
			if (value == null)
			{
				return type.IsValueType ? System.Activator.CreateInstance(type) : null;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(global::haxe.root.Array<>) && value is global::haxe.root.Array)
			{
				return typeof(global::haxe.root.Array).GetMethod("Array_cast").MakeGenericMethod(type.GetGenericArguments()).Invoke(value, null);
			}
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		internal static T genericCast<T>(object obj)
		{
			if (obj is T)
			{
				return (T) obj;
			}
			return (T) convert(obj, typeof(T));
		}

		internal static bool isNumber(object o)
		{
			System.IConvertible c = o as System.IConvertible;
			if (c == null)
			{
				return false;
			}
			System.TypeCode code = c.GetTypeCode();
			return code >= System.TypeCode.SByte && code <= System.TypeCode.Decimal;
		}

		public static bool isInt(object obj)
		{
			if (obj is int)
			{
				return true;
			}
			if (!isNumber(obj))
			{
				return false;
			}
			double d = toDouble(obj);
			return d >= int.MinValue && d <= int.MaxValue && d == System.Math.Floor(d);
		}

		public static string toString(object obj)
		{
			if (obj == null)
			{
				return null;
			}
			return obj as string ?? global::haxe.root.Std.@string(obj);
		}

		public static int toInt(object obj)
		{
			if (obj == null)
			{
				return 0;
			}
			if (obj is int)
			{
				return (int) obj;
			}
			if (obj is double || obj is float)
			{
				return unchecked((int) toDouble(obj));
			}
			if (obj is long)
			{
				return unchecked((int) (long) obj);
			}
			return System.Convert.ToInt32(obj, CultureInfo.InvariantCulture);
		}

		public static double toDouble(object obj)
		{
			if (obj == null)
			{
				return 0.0;
			}
			if (obj is double)
			{
				return (double) obj;
			}
			if (obj is int)
			{
				return (int) obj;
			}
			return System.Convert.ToDouble(obj, CultureInfo.InvariantCulture);
		}

		public static bool toBool(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj is bool)
			{
				return (bool) obj;
			}
			return System.Convert.ToBoolean(obj, CultureInfo.InvariantCulture);
		}

		public static string concat(string s1, string s2)
		{
			return (s1 ?? "null") + (s2 ?? "null");
		}

		/// <summary>
		/// Numbers compare by value (null counting as 0 against a number), strings ordinally.
		/// </summary>
		public static int compare(object v1, object v2)
		{
			if (v1 == v2)
			{
				return 0;
			}
			if (isNumber(v1) || isNumber(v2))
			{
				double d1 = toDouble(v1);
				double d2 = toDouble(v2);
				return d1 < d2 ? -1 : (d1 > d2 ? 1 : 0);
			}
			string s1 = v1 as string;
			string s2 = v2 as string;
			if (s1 != null && s2 != null)
			{
				return System.Math.Sign(string.CompareOrdinal(s1, s2));
			}
			System.IComparable c = v1 as System.IComparable;
			if (c != null && v2 != null)
			{
				return c.CompareTo(v2);
			}
			throw HaxeException.wrap("Cannot compare " + global::haxe.root.Std.@string(v1) + " and " + global::haxe.root.Std.@string(v2));
		}

		public static bool eq(object v1, object v2)
		{
			if (object.ReferenceEquals(v1, v2))
			{
				return true;
			}
			if (v1 == null || v2 == null)
			{
				return false;
			}
			if (isNumber(v1) && isNumber(v2))
			{
				return toDouble(v1) == toDouble(v2);
			}
			if (v1 is string || v1 is bool || v1 is ParamEnum || v1 is System.Type)
			{
				return v1.Equals(v2);
			}
			return false;
		}

		public static bool valEq(object v1, object v2)
		{
			return eq(v1, v2);
		}

		public static bool refEq(object v1, object v2)
		{
			if (v1 is string || v1 is System.ValueType)
			{
				return eq(v1, v2);
			}
			return object.ReferenceEquals(v1, v2);
		}

		public static bool typeEq(System.Type t1, System.Type t2)
		{
			return t1 == t2;
		}
	}
}
