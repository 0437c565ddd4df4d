/*
 * Turns lambda expressions into property names and builds cached getter and setter delegates for
 * named properties. On a cache miss, GetterForProperty and SetterForProperty find the property
 * with TryGetProp, which walks up base types. They then make an open-instance delegate over the
 * property's accessor through UWPWrapper, wrap it as a Getter or Setter, and store it in the
 * static PropertiesCache, keyed by type and then by name, so later calls skip reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UWP;

namespace Assets.Scripts.Guilds.Parsing
{
	public class TypePropertiesInfo
	{
		public readonly Dictionary<string, Getter> Getters = new Dictionary<string, Getter>();
		public readonly Dictionary<string, Setter> Setters = new Dictionary<string, Setter>();		
	}

	public class PropertiesCache
	{
		/// <summary>
		/// Keyed by the type the caller asked about, not the declaring type, so a derived type and
		/// its base each get their own entries for an inherited property.
		/// </summary>
		Dictionary<Type, TypePropertiesInfo> _cache = new Dictionary<Type, TypePropertiesInfo>();

		public bool HasGetter(Type type, string property)
		{
			// Tests the type key before indexing, so an unseen type yields false instead of a
			// KeyNotFoundException.
			return _cache.ContainsKey(type) && _cache[type].Getters.ContainsKey(property);
		}
		public bool HasSetter(Type type, string property)
		{
			return _cache.ContainsKey(type) && _cache[type].Setters.ContainsKey(property);
		}
		public Getter GetGetter(Type type, string property)
		{
			if (!HasGetter(type, property)) return null;
			return _cache[type].Getters[property];
		}
		public Setter GetSetter(Type type, string property)
		{
			if (!HasSetter(type, property)) return null;
			return _cache[type].Setters[property];
		}
		public void SetGetter(Type type, string property, Getter getter)
		{
			if (!_cache.ContainsKey(type)) _cache[type] = new TypePropertiesInfo();
			_cache[type].Getters[property] = getter;
		}
		public void SetSetter(Type type, string property, Setter setter)
		{
			if (!_cache.ContainsKey(type)) _cache[type] = new TypePropertiesInfo();
			_cache[type].Setters[property] = setter;
		}
	}
	public class BindingsReflectionManager
	{
		private static readonly PropertiesCache PropertiesCache = new PropertiesCache();
		public string GetPropertyName(LambdaExpression lambdaExpression)
		{
			var memberExpression = lambdaExpression.Body as MemberExpression;
			if (memberExpression == null)
			{
				// A body that is not a member access is taken as a conversion, as in p =>
				// (object)p.Count where a value-type property is boxed; the conversion's operand
				// holds the member.
				var expression = (UnaryExpression)lambdaExpression.Body;
				memberExpression = expression.Operand as MemberExpression;
			}
			if (memberExpression == null)
			{
				DebugLogs.D.LogError("Binding", "PropertyChanged can't extract property name from " + lambdaExpression);
				return null;
			}
			return memberExpression.Member.Name;
		}

		public Getter GetterForProperty(Type type, string name)
		{
			var getter = PropertiesCache.GetGetter(type, name);
			if (getter == null)
			{
				var propInfo = TryGetProp(type, name);
				if (!propInfo.CanRead)
				{
					DebugLogs.D.LogError("Binding", string.Format("Property '{0}' of type '{1}' has no getter!", propInfo.Name, propInfo.DeclaringType));
				}
				var getMethod = propInfo.GetGetMethod(true);
				// An instance accessor bound with a null target becomes an open delegate whose
				// first parameter is the instance, hence a Func from the declaring type to the
				// property type.
				var openGetterType = typeof(Func<,>).MakeGenericType(propInfo.DeclaringType, propInfo.PropertyType);
				var openGetterDelegate = UWPWrapper.CreateDelegate(openGetterType, null, getMethod);
				getter = target => UWPWrapper.Method(openGetterDelegate).Invoke(target, null);
				PropertiesCache.SetGetter(type, name, getter);
			}
			return getter;
		}
		public Setter SetterForProperty(Type type, string name)
		{
			var setter = PropertiesCache.GetSetter(type, name);
			if (setter == null)
			{
				var propInfo = TryGetProp(type, name);
				if (!propInfo.CanWrite)
				{
					DebugLogs.D.LogError("Binding", string.Format("Property '{0}' of type '{1}' has no setter!", propInfo.Name, propInfo.DeclaringType));
				}
				var setMethod = propInfo.GetSetMethod(true);
				var openSetterType = typeof(Action<,>).MakeGenericType(propInfo.DeclaringType, propInfo.PropertyType);
				var openSetterDelegate = UWPWrapper.CreateDelegate(openSetterType, null, setMethod);
				setter = (target, value) => UWPWrapper.Method(openSetterDelegate).Invoke(target, new[] { value });
				PropertiesCache.SetSetter(type, name, setter);
			}
			return setter;
		}

		private PropertyInfo TryGetProp(Type type, string name)
		{
			if (type == null) return null;
			// GetProperty with these flags finds the type's own properties and some inherited
			// ones, but not private ones declared on a base; those are reached by the recursion
			// below, which returns null once the chain ends.
			var result = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			return result ?? TryGetProp(UWPWrapper.BaseType(type), name);
		}
	}
}
