/*
 * Fills model objects in place from AJSValue trees by reflection, and reports each change to an
 * optional model binding service. ParseModel takes one of two routes. With no path and an object
 * value, it merges a dictionary, rebuilds a list or walks an object's properties. With a path, it
 * hands off to ParseProperty. ParseProperty resolves one path segment at a time, creating or
 * recreating intermediate objects and dictionary entries as it goes. A "$metaType" entry in a
 * value can pick a derived type for new instances. Notifications flow through NotifyBranch,
 * NotifyList, NotifyDictionary and SetPropetyValue, and they fire only after OnContainerSet has
 * resolved the binding service.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Guilds.Attributes;
using Scripts.Common.Helpers;
using Guilds.Models;
using UWP;
using Debug = DebugLogs.D;

namespace Guilds.Parsing
{
	public class ModelParser : ServiceBase, IModelParser
	{
		/// <summary>
		/// Object values may carry this key to name their concrete type. GetType reads it, and
		/// property iteration skips it so it is never treated as a model property.
		/// </summary>
		public const string MetaTypePropertyName = "$metaType";

		/// <summary>
		/// Stays null until OnContainerSet runs with a container. Until then parsing still changes
		/// objects but sends no events.
		/// </summary>
		private IModelBindingService _modelBindingService;
		/// <summary>
		/// One converter shared by the instance and all static helpers. It alone decides which
		/// types count as basic and how they convert.
		/// </summary>
		private static Converters.BasicTypesConverter _basicTypesConverter = new Converters.BasicTypesConverter();

		public ModelParser()
		{
		}

		/// <summary>
		/// If Container is null, the binding service field keeps whatever value it had before.
		/// </summary>
		public override void OnContainerSet()
		{
			base.OnContainerSet();
			if (Container != null)
			{
				_modelBindingService = Container.Use<IModelBindingService>();
			}
		}

		#region Type helpers
		/// <summary>
		/// A type counts as basic when it can be built from a basic value, even if the converter
		/// cannot turn it back into one.
		/// </summary>
		public static bool IsBasic(Type type)
		{
			return CanFromBasic(type);
		}

		public static bool CanToBasic(Type type)
		{
			return _basicTypesConverter.CanConvert(type, Converters.ConvertMode.To);
		}

		public static bool CanFromBasic(Type type)
		{
			return _basicTypesConverter.CanConvert(type, Converters.ConvertMode.From);
		}

		public static bool IsSId(Type type)
		{
			return typeof(SId).IsAssignableFrom(type);
		}

		public static bool IsId(Type type)
		{
			return typeof(Id).IsAssignableFrom(type);
		}

		/// <summary>
		/// Throws for types that cannot be converted to basic, and otherwise returns the
		/// converter's HaxeTypeName.
		/// </summary>
		public static string ToBasicType(Type type)
		{
			if (!CanToBasic(type))
				throw new ArgumentException(type + " is not basic");

			return _basicTypesConverter.HaxeTypeName(type);
		}

		/// <summary>
		/// Only converts basic types and never creates model instances. Any other type throws.
		/// </summary>
		public static object ParseValue(Type type, AJSValue propertyValue)
		{
			if (CanFromBasic(type))
			{
				return FromBasic(type, propertyValue);
			}

			throw new ArgumentException("Not basic type");
		}

		public static T ParseValue<T>(AJSValue propertyValue) where T : struct
		{
			var type = typeof(T);
			return (T)ParseValue(type, propertyValue);
		}
		#endregion

		/// <summary>
		/// A non-basic type needs an object value. A number or string reaches ParseModel with no
		/// path and falls through to its "unknown case 1" exception.
		/// </summary>
		public object Parse(Type type, AJSValue propertyValue)
		{
			if (CanFromBasic(type))
			{
				return FromBasic(type, propertyValue);
			}

			var result = CreateInstance(type, propertyValue);
			ParseModel(result, null, propertyValue, null, null);
			return result;
		}

		public T Parse<T>(AJSValue propertyValue)
		{
			var type = typeof(T);
			return (T)Parse(type, propertyValue);
		}

		/// <summary>
		/// The definition is passed as host so that collection events raised while parsing it are
		/// reported against the definition.
		/// </summary>
		public void ParseDef<T>(T def, AJSValue propertyValue) where T : INotifyingEntity, IBaseDefinition
		{
			ParseModel(def, null, propertyValue, null, def);
		}

		/// <summary>
		/// With an empty path the value must be an object and replaces the whole content of obj.
		/// With a path, one sub value is updated. Any other combination throws.
		/// </summary>
		public void ParseModel(object obj, List<string> propertyPath, AJSValue propertyValue, string objectName, INotifyingEntity host)
		{
			// Update actual object type by node value
			if ((propertyPath == null || propertyPath.Count == 0)
				&& propertyValue.IsObject)
			{
				// If it's dictionary itself
				if (IsDictionary(obj.GetType()))
				{
					// Keys arrive as property-name strings and are converted to the dictionary's
					// key type. The old keys are captured before the loop so entries absent from
					// the new value can be removed afterwards. Example: existing keys {1, 2} and
					// value keys "2", "3" give 2 updated, 3 added and 1 removed.
					var dict = (IDictionary)obj;
					var keyType = dict.GetType().GetGenericArguments()[0];
					var valueType = dict.GetType().GetGenericArguments()[1];
					var oldKeys = dict.Keys.Cast<object>().ToList();
					var newKeys = new List<object>();
					foreach (var key in propertyValue.GetPropertyNames())
					{
						var v = FromBasic(keyType, key);
						newKeys.Add(v);
						var item = propertyValue[key];
						object valueItem;
						// Returns the stored item only if its type still matches the type resolved
						// from the value. On a mismatch the stored item has already been removed,
						// so the branch below adds a fresh one.
						valueItem = ReuseItem(dict, v, item, objectName, host);
						if (valueItem != null)
						{
							// Value and basic types cannot be updated in place, so they are
							// reconverted and stored again. Complex items are parsed recursively
							// and keep their reference.
							if (IsValue(null, valueType))
							{
								valueItem = FromBasic(valueType, item);
								dict[v] = valueItem;
							}
							else
							{
								ParseModel(valueItem, null, item, null, host);
							}
							NotifyDictionary(host, objectName, DictionaryEvent.ItemUpdated, v, valueItem);
						}
						else
						{
							if (IsValue(null, valueType))
							{
								valueItem = FromBasic(valueType, item);
							}
							else
							{
								valueItem = CreateInstance(valueType, item);
								// The dictionary key is written into the new item's StateId
								// property before parsing, so the item carries its own key.
								SetId(valueItem, v);
								ParseModel(valueItem, null, item, null, host);
							}
							dict.Add(v, valueItem);
							NotifyDictionary(host, objectName, DictionaryEvent.ItemAdded, v, valueItem);
						}

					}

					// Except compares keys with default equality. Each dropped entry gets an
					// ItemRemoved event and is then released.
					var removedKeys = oldKeys.Except(newKeys).ToList();
					foreach (var key in removedKeys)
					{
						var value = dict[key];
						dict.Remove(key);
						NotifyDictionary(host, objectName, DictionaryEvent.ItemRemoved, key, value);
						ReleaseEntity(value);
					}
					// The single Updated event comes after all per-item events, and it is the one
					// that triggers the branch notification.
					NotifyDictionary(host, objectName, DictionaryEvent.Updated, null, null);
				}
				else if (IsList(obj.GetType()))
				{
					// Lists are not merged. Every old element is released, the list is cleared,
					// and it is rebuilt in the order of the value.
					var list = (IList)obj;
					foreach (var item in list)
					{
						ReleaseEntity(item);
					}
					list.Clear();
					var type = list.GetType().GetGenericArguments()[0];
					// Basic element types are converted directly. Other elements are created,
					// possibly as a $metaType subtype, and parsed, followed by one list
					// notification at the end.
					foreach (var item in propertyValue.ToList())
					{
						if (CanFromBasic(type))
						{
							list.Add(FromBasic(type, item));
						}
						else
						{
							var suitable = CreateInstance(type, item);
							ParseModel(suitable, null, item, null, host);
							list.Add(suitable);
						}
					}
					NotifyList(host, objectName, list);
				}
				else
				{
					// Each property is sent as a one-segment path, with the object itself as host.
					// Properties ParseProperty cannot resolve are logged and skipped.
					foreach (var name in propertyValue.GetPropertyNames())
					{
						if (name == MetaTypePropertyName)
						{
							continue;
						}
						var list = new List<string>();
						list.Add(name);
						ParseProperty(obj, list, propertyValue[name], obj as INotifyingEntity);
						NotifyBranch(obj as INotifyingEntity, list[0]);
					}
				}
				return;
			}

			// Update actual object sub value
			if (propertyPath != null && propertyPath.Count >= 1)
			{
				// ParseProperty consumes the first segment. Only that first segment is reported as
				// the changed branch.
				ParseProperty(obj, propertyPath, propertyValue, obj as INotifyingEntity);
				NotifyBranch(obj as INotifyingEntity, propertyPath);
				return;
			}

			throw new ArgumentException(string.Format("unknown case 1 ajs: {0} obj: {1} path: {2}",
				Debug.ToString(propertyValue), Debug.ToString(obj), Debug.ToString(propertyPath)));
		}

		/// <summary>
		/// Handles these cases in order: a null leaf, a value leaf, an object leaf given an object
		/// value, and a longer path into an object or dictionary. Anything else throws, for example
		/// a complex leaf given a number, or a path that goes deeper into a list.
		/// </summary>
		private void ParseProperty(object obj, List<string> propertyPath, AJSValue propertyValue, INotifyingEntity host)
		{
			if (propertyPath == null || !propertyPath.Any())
			{
				throw new ArgumentException("propertyPath is null or empty " + obj + " " + propertyValue);
			}

			if (propertyValue == null)
			{
				throw new ArgumentNullException("propertyValue is null");
			}

			var propertyInfo = GetProperty(obj.GetType(), propertyPath[0]);

			if (propertyInfo == null)
			{
				Debug.Log("Models", "Property path not found:" + String.Join(".", propertyPath.ToArray()) + "; for object:" + obj.GetType());
				return;
			}

			// A null value clears dictionaries and lists in place, so the bound instance stays.
			// Other properties are set to null through SetPropetyValue.
			if (propertyPath.Count == 1
				&& propertyValue.IsNull)
			{
				// If dictionary or list - clear it moving object to default condition
				if (IsDictionary(propertyInfo.PropertyType))
				{
					var dict = (IDictionary)ReflectUtils.TryGetPropertyValue(obj, propertyInfo);
					if (dict != null)
					{
						dict.Clear();
						NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.Cleared, null, null);
					}

					return;
				}
				else if (IsList(propertyInfo.PropertyType))
				{
					var ilist = (IList)ReflectUtils.TryGetPropertyValue(obj, propertyInfo);
					if (ilist != null)
					{
						ilist.Clear();
						NotifyList(host, propertyInfo.Name, ilist);
					}

					return;
				}

				SetPropetyValue(obj, propertyInfo, null);
				return;
			}

			// propery is single - just update it
			if (propertyPath.Count == 1)
			{
				// Value types just applying
				if (IsValue(propertyInfo))
				{
					// Conversion goes through FromBasic, which throws if the property type cannot
					// be built from the value.
					SetBasicValue(obj, propertyInfo, propertyValue);
					return;
				}
				else if (propertyValue.IsObject &&
					(IsObject(propertyInfo) || IsList(propertyInfo.PropertyType) || IsDictionary(propertyInfo.PropertyType)))
				{
					// complex type
					var cloned = RecreateObject(obj, propertyInfo, propertyValue);
					ParseModel(cloned, null, propertyValue, propertyInfo.Name, host);
					NotifyBranch(obj as INotifyingEntity, propertyInfo.Name);
					return;
				}
			}

			// propery is complex
			if (propertyPath.Count > 1)
			{
				// The path is copied so the caller's list is not shortened when the first segment
				// is dropped.
				var newPath = new List<string>(propertyPath);
				newPath.RemoveAt(0);

				// Without a value, a missing intermediate object is created with the declared
				// type, and an existing one is never replaced.
				var cloned = RecreateObject(obj, propertyInfo);

				if (IsObject(propertyInfo))
				{
					ParseModel(cloned, newPath, propertyValue, propertyInfo.Name, host);
					NotifyBranch(obj as INotifyingEntity, propertyInfo.Name);
					return;
				}
				else if (IsDictionary(propertyInfo.PropertyType) && propertyPath.Count >= 2)
				{
					var dict = (IDictionary)cloned;
					var keyType = propertyInfo.PropertyType.GetGenericArguments()[0];
					var valueType = propertyInfo.PropertyType.GetGenericArguments()[1];

					// The next segment is the dictionary key. Example: ["items","5","count"]
					// targets key 5 and updates "count" through UpdateDictionaryItem.
					// ["items","5"] replaces the whole entry through ParseDictionaryItem.
					var key = FromBasic(keyType, newPath[0]);
					newPath.RemoveAt(0);
					if (newPath.Count > 0)
					{
						UpdateDictionaryItem(propertyPath, propertyValue, host, propertyInfo, newPath, dict, valueType, key);
					}
					else
					{
						ParseDictionaryItem(propertyValue, host, propertyInfo, newPath, dict, valueType, key);
					}
					NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.Updated, null, null);
					return;
				}
			}

			throw new ArgumentException(string.Format("unknown case 2 ajs: {0} obj: {1} path: {2}",
				Debug.ToString(propertyValue), Debug.ToString(obj), Debug.ToString(propertyPath)));
		}

		/// <summary>
		/// A null value with no stored item does nothing. A null value with a stored item has it
		/// removed inside ReuseItem and then returns, so null deletes the entry.
		/// </summary>
		private void ParseDictionaryItem(AJSValue propertyValue, INotifyingEntity host, PropertyInfo propertyInfo, List<string> subPath, IDictionary dict, Type valueType, object key)
		{
			var item = ReuseItem(dict, key, propertyValue, propertyInfo.Name, host);
			if (item == null && propertyValue.IsNull)
			{
				return;
			}

			// A new item gets its key as id before parsing and is stored with the indexer, which
			// overwrites rather than throws.
			if (item == null)
			{
				item = CreateInstance(valueType, propertyValue);
				SetId(item, key);
				ParseModel(item, subPath, propertyValue, null, host);
				dict[key] = item;
				NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.ItemAdded, key, item);
			}
			else
			{
				ParseModel(item, subPath, propertyValue, null, host);
				NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.ItemUpdated, key, item);
			}
		}

		/// <summary>
		/// ReuseItem gets no value here, so it never removes the stored item. A missing item is
		/// created with the declared value type, because a partial update carries no $metaType for
		/// the whole item.
		/// </summary>
		private void UpdateDictionaryItem(List<string> propertyPath, AJSValue propertyValue, INotifyingEntity host, PropertyInfo propertyInfo, List<string> subPath, IDictionary dict, Type valueType, object key)
		{
			var item = ReuseItem(dict, key, null, propertyInfo.Name, host);
			if (item == null)
			{
				Debug.LogWarning("Models", "Parsing changes for unknown object:" + String.Join(".", propertyPath.ToArray()));
				item = CreateInstance(valueType);
				ParseModel(item, subPath, propertyValue, null, host);
				dict[key] = item;
				NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.ItemAdded, key, item);

			}
			else
			{
				ParseModel(item, subPath, propertyValue, null, host);
				NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.ItemUpdated, key, item);
			}
		}

		/// <summary>
		/// Lookup order: a public property whose SerializedName equals the name, then the exact
		/// property name (public or not), then the snake_case form converted. Example: "max_level"
		/// is tried as "MaxLevel".
		/// </summary>
		private PropertyInfo GetProperty(Type type, string name)
		{
			var serializedProps = type.GetProperties()
				.Select(p => new { p, attr = UWPWrapper.GetAttribute<SerializedNameAttribute>(p) })
					.Where(a => a.attr != null && a.attr.Value == name)
					.Select(a => a.p);

			var result = serializedProps.FirstOrDefault();
			if (result != null)
			{
				return result;
			}

			result = type.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

			if (result != null)
			{
				return result;
			}

			name = FromSnakeCase(name);
			result = type.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return result;
		}

		public void SetProperty<TEntity, TValue>(TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression,
			TValue value, List<string> innerPropertyPath = null) where TEntity : INotifyingEntity
		{
			// The typed value is turned into an AJSValue, so it follows the same route as incoming
			// data.
			AJSValue propValue = this.Use<IConfig>().Factory.JSValueUtil().ConvertToJsValue(value);
			ParseProperty(entity, propertyExpression, propValue, innerPropertyPath);
		}

		public void ClearDictionary<TEntity, TKey, TValue>(TEntity entity,
			Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression,
			List<string> innerPropertyPath = null) where TEntity : INotifyingEntity
		{

			// The expression must end in a property, not a field or method.
			var leafMember = ReflectUtils.GetMemberInfo(dictionaryExpression) as PropertyInfo;
			if (leafMember == null)
			{
				throw new ArgumentException("Expression should be a leaf property expression");
			}

			var propertyName = leafMember.Name;

			var dict = (Dictionary<TKey, TValue>)leafMember.GetValue(entity, null);

			if (dict != null)
			{
				dict.Clear();
				// Entries are cleared without per-item events; only a Cleared event is sent.
				NotifyDictionary(entity, propertyName, DictionaryEvent.Cleared, null, null);
			}
		}

		public void RemoveAll<TEntity, TKey, TValue>(TEntity entity,
			Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression,
			Predicate<KeyValuePair<TKey, TValue>> predicate,
			List<string> innerPropertyPath = null) where TEntity : INotifyingEntity
		{

			var leafMember = ReflectUtils.GetMemberInfo(dictionaryExpression) as PropertyInfo;
			if (leafMember == null)
			{
				throw new ArgumentException("Expression should be a leaf property expression");
			}

			var propertyName = leafMember.Name;

			var dict = (Dictionary<TKey, TValue>)leafMember.GetValue(entity, null);

			if (dict != null)
			{
				// Matches are collected first because removing from a Dictionary while enumerating
				// it throws. Each removed entry then gets its own ItemRemoved event.
				var toRemove = new List<KeyValuePair<TKey, TValue>>();
				foreach (var item in dict)
				{
					if (predicate(item))
					{
						toRemove.Add(item);
					}
				}

				foreach (var item in toRemove)
				{
					dict.Remove(item.Key);
					NotifyDictionary(entity, propertyName, DictionaryEvent.ItemRemoved, item.Key, item.Value);
				}
			}
		}

		public void FillDictionary<TEntity, TKey, TValue>(TEntity entity,
			Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression,
			Dictionary<TKey, TValue> sourceDictionary) where TEntity : INotifyingEntity
		{
			var leafMember = ReflectUtils.GetMemberInfo(dictionaryExpression) as PropertyInfo;
			if (leafMember == null)
			{
				throw new ArgumentException("Expression should be a leaf property expression");
			}

			var propertyName = leafMember.Name;

			var dict = (IDictionary)leafMember.GetValue(entity, null);

			// A missing dictionary is created and assigned first, with a Created event, so the
			// Cleared and ItemAdded events that follow always refer to a live instance.
			if (dict == null)
			{
				dict = new Dictionary<TKey, TValue>();
				leafMember.SetValue(entity, dict, null);
				NotifyDictionary(entity, propertyName, DictionaryEvent.Created, null, null);
			}

			dict.Clear();
			NotifyDictionary(entity, propertyName, DictionaryEvent.Cleared, null, null);

			foreach (var pair in sourceDictionary)
			{
				dict.Add(pair.Key, pair.Value);
				NotifyDictionary(entity, propertyName, DictionaryEvent.ItemAdded, pair.Key, pair.Value);
			}
		}

		public void ParseProperty<TEntity, TValue>(TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression,
			 AJSValue propertyValue, List<string> innerPropertyPath = null) where TEntity : INotifyingEntity
		{
			var leafMember = ReflectUtils.GetMemberInfo(propertyExpression) as PropertyInfo;
			if (leafMember == null)
			{
				throw new ArgumentException("Expression should be a leaf property expression");
			}

			var propertyName = leafMember.Name;

			// The CLR property name is inserted at the front of the caller's list, which changes
			// that list. Example: x => x.Units with ["7","hp"] becomes ["Units","7","hp"].
			if (innerPropertyPath == null)
			{
				innerPropertyPath = new List<string>();
			}
			innerPropertyPath.Insert(0, propertyName);

			ParseProperty(entity, innerPropertyPath, propertyValue, entity);
			NotifyBranch(entity, innerPropertyPath);
		}

		/// <summary>
		/// Only the first segment is reported, so deep changes show up as a change of the top-level
		/// property.
		/// </summary>
		private void NotifyBranch(INotifyingEntity entity, List<string> propertyPath)
		{
			if (propertyPath != null && propertyPath.Count > 0)
			{
				NotifyBranch(entity, propertyPath[0]);
			}
		}

		/// <summary>
		/// Sends nothing without an entity, a non-empty name and a bound service.
		/// </summary>
		private void NotifyBranch(INotifyingEntity entity, string propertyName)
		{
			if (entity != null
				&& !string.IsNullOrEmpty(propertyName)
				&& _modelBindingService != null)
			{
				_modelBindingService.OnBranchChanged(entity, propertyName);
			}
		}

		/// <summary>
		/// A list change is always followed by a branch notification for the same property.
		/// </summary>
		private void NotifyList(INotifyingEntity entity, string propertyName, IList list)
		{
			if (entity != null && _modelBindingService != null && propertyName != null)
			{
				_modelBindingService.OnListChanged(entity, propertyName, list);
			}

			NotifyBranch(entity, propertyName);
		}

		private void NotifyDictionary(INotifyingEntity entity, string propertyName, DictionaryEvent dictionaryEvent, object key, object item)
		{
			if (entity != null && propertyName != null && _modelBindingService != null)
			{
				_modelBindingService.OnDictionaryChanged(entity, propertyName, dictionaryEvent, key, item);
			}

			// Per-item dictionary events do not trigger branch notifications. Only Updated does,
			// so a batch of item events is followed by one branch change.
			if (dictionaryEvent == DictionaryEvent.Updated)
			{
				NotifyBranch(entity, propertyName);
			}
		}

		/// <summary>
		/// Does nothing without a binding service or for objects that are not INotifyingEntity.
		/// Otherwise it recurses through mapped properties whose declared type implements
		/// INotifyingEntity.
		/// </summary>
		private void ReleaseEntity(object obj)
		{
			if (_modelBindingService != null && obj != null && obj is INotifyingEntity)
			{
				foreach (var innerPropertyInfo in obj.GetType().GetProperties())
				{
					if (ShouldMapProperty(innerPropertyInfo)
						&& typeof(INotifyingEntity).IsAssignableFrom(innerPropertyInfo.PropertyType))
					{
						var item = innerPropertyInfo.GetValue(obj, null);
						if (item != null)
						{
							if (IsObject(innerPropertyInfo))
							{
								ReleaseEntity(item);
							}
							else if (IsDictionary(innerPropertyInfo.PropertyType))
							{
								foreach (Pair<object, object> pair in (IDictionary)item)
								{
									ReleaseEntity(pair.Data);
								}
							}
							else if (IsList(innerPropertyInfo.PropertyType))
							{
								foreach (var element in (IList)item)
								{
									ReleaseEntity(element);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses the first property marked StateId and silently returns if there is none. When the
		/// key type differs, it unwraps Id and SId keys and wraps int or string keys into the
		/// target Id or SId type through its constructor. The resulting type must equal the
		/// property type exactly, or it throws.
		/// </summary>
		private void SetId(object item, object id)
		{
			var property = item.GetType().GetProperties().FirstOrDefault(
				 p => UWPWrapper.HasAttribute<StateIdAttribute>(p));

			if (property == null)
			{
				return;
			}

			var idType = property.PropertyType;
			var valueType = id.GetType();

			if (valueType != property.PropertyType)
			{
				if (IsId(valueType))
				{
					id = ((Id)id).GetValue();
				}
				else if (IsSId(valueType))
				{
					id = ((SId)id).GetValue();
				}

				if (IsId(idType) && valueType == typeof(int))
				{
					id = Activator.CreateInstance(idType, id);
				}
				else if (IsSId(idType) && valueType == typeof(string))
				{
					id = Activator.CreateInstance(idType, id);
				}
			}


			if (id.GetType() != property.PropertyType)
			{
				throw new ArgumentException(string.Format(
					"Id property has type:{0}, but you're trying to set value of type:{1}",
					property.PropertyType.Name, id.GetType().Name));
			}
			SetPropetyValue(item, property, id);
		}

		/// <summary>
		/// Returns the instance now stored in the property. On a type mismatch the property is
		/// first set to null, which fires the change event and releases the old entity, and then a
		/// new instance is created. New dictionaries also get a Created event.
		/// </summary>
		private object RecreateObject(object obj, PropertyInfo propertyInfo, AJSValue propertyValue = null)
		{
			var value = propertyInfo.GetValue(obj, null);
			var type = propertyInfo.PropertyType;
			if (propertyValue != null)
			{
				type = GetType(propertyInfo.PropertyType, propertyValue);
			}

			if (value != null && type != value.GetType())
			{
				SetPropetyValue(obj, propertyInfo, null);
				value = null;
			}

			if (value == null)
			{
				var newValue = CreateInstance(propertyInfo.PropertyType, propertyValue);
				SetPropetyValue(obj, propertyInfo, newValue);
				if (IsDictionary(propertyInfo.PropertyType))
				{
					NotifyDictionary(obj as INotifyingEntity, propertyInfo.Name, DictionaryEvent.Created, null, null);
				}
				return newValue;
			}

			return value;
		}

		/// <summary>
		/// Returns the stored item when it exists and either no value is given or its type matches
		/// the type resolved from the value. A JS null or a type mismatch removes the item and
		/// releases it. Example: a stored Archer with $metaType "Mage" is removed and null is
		/// returned.
		/// </summary>
		private object ReuseItem(IDictionary dict, object key, AJSValue propertyValue, string dictPropertyName, INotifyingEntity host)
		{
			var type = dict.GetType();
			var valueType = type.GetGenericArguments()[1];
			var newValueType = valueType;
			if (propertyValue != null)
			{
				newValueType = GetType(valueType, propertyValue);
			}

			object value = null;

			if (dict.Contains(key))
			{
				value = dict[key];
			}

			if (value != null)
			{
				if ((propertyValue != null && propertyValue.IsNull) // to remove item
					|| (propertyValue != null && newValueType != value.GetType()))
				{
					dict.Remove(key);
					NotifyDictionary(host, dictPropertyName, DictionaryEvent.ItemRemoved, key, value);
					ReleaseEntity(value);
					return null;
				}
			}


			if (value != null && (propertyValue == null || value.GetType() == newValueType))
			{
				return value;
			}

			return null;
		}

		/// <summary>
		/// $metaType is read only from non-null object values. It is ignored when it names the base
		/// type itself and the base is not abstract. Derived types are matched by simple Name, and
		/// no match logs an error and returns null.
		/// </summary>
		private static Type GetType(Type baseType, AJSValue propertyValue)
		{
			if (propertyValue == null)
			{
				throw new ArgumentNullException("propertyValue");
			}
			if (!propertyValue.IsNull && propertyValue.IsObject && propertyValue.HasProperty(MetaTypePropertyName))
			{
				var concreteTypeName = propertyValue[MetaTypePropertyName].AsString;
				if (UWPWrapper.IsAbstract(baseType) || concreteTypeName != baseType.Name)
				{
					var derivedTypes = ReflectUtils.GetDerivedTypes(baseType);
					var concreteType = derivedTypes.FirstOrDefault(p => p.Name == concreteTypeName);

					if (concreteType == null)
					{
						Debug.LogError("Scripts", "Conrete type for metaType:" + concreteTypeName + " not found!");
						return null;
					}

					return concreteType;
				}
			}
			return baseType;
		}

		/// <summary>
		/// Prefers a constructor whose single parameter accepts an IServiceContainer and passes
		/// this service's Container to it. Otherwise the parameterless constructor is used.
		/// </summary>
		private object CreateInstance(Type baseType, AJSValue propertyValue = null)
		{
			if (propertyValue != null)
			{
				baseType = GetType(baseType, propertyValue);
			}

			var containerInitCtor = baseType.GetConstructors()
				.Select(ctor => new { ctor, args = ctor.GetParameters() })
			  	.Where(a => a.args.Length == 1)
			  	.Where(a => typeof(IServiceContainer).IsAssignableFrom(a.args[0].ParameterType))
				.Select(a => a.ctor)
				.FirstOrDefault();

			if (containerInitCtor != null)
			{
				return Activator.CreateInstance(baseType, Container);
			}

			return Activator.CreateInstance(baseType);
		}

		/// <summary>
		/// The overload for plain values such as dictionary key strings. It throws when the
		/// converter cannot build the type.
		/// </summary>
		public static object FromBasic(Type type, object value)
		{
			if (_basicTypesConverter.CanConvert(type, Converters.ConvertMode.From))
			{
				return _basicTypesConverter.From(type, value);
			}
			throw new ArgumentException(string.Format("Cant create type:{0} value:{1}", type.Name, value));
		}

		/// <summary>
		/// Tries the AJSValue's own TryAs conversion first and falls back to the converter's
		/// FromAJS.
		/// </summary>
		private static object FromBasic(Type type, AJSValue propertyValue)
		{
			object result;
			if (propertyValue.TryAs(type, out result))
			{
				return result;
			}
			if (_basicTypesConverter.CanConvert(type, Converters.ConvertMode.From))
			{
				return _basicTypesConverter.FromAJS(type, propertyValue);
			}
			throw new ArgumentException(string.Format("Cant create type:{0} ajs:{1}", type.Name, propertyValue));
		}

		/// <summary>
		/// Null passes through as null. Non-basic values throw.
		/// </summary>
		public static object ToBasic(object value)
		{
			if (value == null)
			{ 
				return null;
			}

			var type = value.GetType();

			if (!CanToBasic(type))
				throw new ArgumentException("Value:"+value +" of type "+ type+" is not basic!");

			if (_basicTypesConverter.CanConvert(type, Converters.ConvertMode.To))
			{
				return _basicTypesConverter.To(type, value);
			}
			return value;
		}
		 
		private void SetBasicValue(object obj, PropertyInfo propertyInfo, AJSValue propertyValue)
		{
			SetPropetyValue(obj, propertyInfo, FromBasic(propertyInfo.PropertyType, propertyValue));
		}

		/// <summary>
		/// The old value is read before writing so the change event can carry it. If this
		/// PropertyInfo cannot write, the property is looked up again by name on its declaring type
		/// and used if that one is writable.
		/// </summary>
		private void SetPropetyValue(object obj, PropertyInfo propertyInfo, object value)
		{
			var oldValue = ReflectUtils.TryGetPropertyValue(obj, propertyInfo);
			if (!propertyInfo.CanWrite)
			{
				var declaringType = propertyInfo.DeclaringType;
				if (declaringType != null)
				{
					var listProp = GetProperty(declaringType, propertyInfo.Name);
					if (listProp.CanWrite)
					{
						propertyInfo = listProp;
					}
				}
			}
		    
			propertyInfo.SetValue(obj, value, null);
			// With a service: a change event when the old and new values differ by Equals, release
			// of an old entity replaced by null, and a branch notification in every case.
			if (_modelBindingService != null)
			{
				if (obj is INotifyingEntity && !Equals(oldValue, value))
				{
					_modelBindingService.OnPropertyChanged((INotifyingEntity)obj, propertyInfo.Name, oldValue, value);
				}
				if (oldValue is INotifyingEntity && value == null)
				{
					ReleaseEntity(oldValue);
				}
				NotifyBranch(obj as INotifyingEntity, propertyInfo.Name);
			}
		}

		#region Utils
		/// <summary>
		/// Anything that is not a value, an exact List or an exact Dictionary. A given propertyInfo
		/// overrides type, and if both are null it throws.
		/// </summary>
		public static bool IsObject(PropertyInfo propertyInfo, Type type = null)
		{
			if (propertyInfo != null)
			{
				type = propertyInfo.PropertyType;
			}

			if (type == null)
			{
				throw new ArgumentException();
			}

			return !(IsValue(propertyInfo, type) || IsDictionary(type) || IsList(type));
		}

		/// <summary>
		/// True for value types and for any type the converter can build from a basic value.
		/// </summary>
		public static bool IsValue(PropertyInfo propertyInfo, Type type = null)
		{
			if (propertyInfo != null)
			{
				type = propertyInfo.PropertyType;
			}


			if (type == null)
			{
				throw new ArgumentException();
			}

			return (UWPWrapper.IsValueType(type) || IsBasic(type));
		}


		public static bool IsNullable(Type type)
		{
			return UWPWrapper.IsGenericType(type)
				   && type.GetGenericTypeDefinition() == typeof(Nullable<>);
		}

		/// <summary>
		/// Only List&lt;T&gt; itself matches; subclasses and interfaces such as IList&lt;T&gt; do
		/// not.
		/// </summary>
		public static bool IsList(Type type)
		{
			return UWPWrapper.IsGenericType(type)
				   && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		/// <summary>
		/// Only Dictionary&lt;K,V&gt; itself matches, so other IDictionary implementations are
		/// treated as objects.
		/// </summary>
		public static bool IsDictionary(Type type)
		{
			return UWPWrapper.IsGenericType(type)
				   && type.GetGenericTypeDefinition() == typeof(Dictionary<,>);
		}

		/// <summary>
		/// Requires a public setter. StateId properties count only when their attribute has
		/// Serialize set, and a property named "Loaded" is always excluded.
		/// </summary>
		public static bool ShouldMapProperty(PropertyInfo propertyInfo)
		{
			return propertyInfo.CanWrite
				   && propertyInfo.GetSetMethod() != null
				   && propertyInfo.GetSetMethod().IsPublic
				   && (
					 !UWPWrapper.HasAttribute<StateIdAttribute>(propertyInfo) ||
					 UWPWrapper.GetAttribute<StateIdAttribute>(propertyInfo).Serialize)  &&
			  		propertyInfo.Name != "Loaded";
		}


		/// <summary>
		/// Every uppercase letter after the first gets an underscore before it. Example: "MaxLevel"
		/// becomes "max_level" and "HPValue" becomes "h_p_value".
		/// </summary>
		public static string ToSnakeCase(string input)
		{
			var characters = input.ToCharArray();
			var builder = new StringBuilder(characters.Length * 2);
			for (var i = 0; i < characters.Length; i++)
			{
				if (char.IsUpper(characters[i]))
				{
					if (i > 0)
					{
						builder.Append('_');
					}
					builder.Append(char.ToLowerInvariant(characters[i]));
				}
				else
				{
					builder.Append(characters[i]);
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Uppercases the first character and each character after an underscore, and drops the
		/// underscores. Example: "max_level" becomes "MaxLevel", and a trailing underscore is
		/// simply dropped.
		/// </summary>
		public static string FromSnakeCase(string input)
		{
			var characters = input.ToCharArray();
			var builder = new StringBuilder(characters.Length * 2);
			for (var i = 0; i < characters.Length; i++)
			{
				if (i == 0)
				{
					builder.Append(char.ToUpperInvariant(characters[i]));
				}
				else if (characters[i] == '_')
				{
					i++;
					if (i < characters.Length)
					{
						builder.Append(char.ToUpperInvariant(characters[i]));
					}
				}
				else
				{
					builder.Append(characters[i]);
				}
			}

			return builder.ToString();
		}
		#endregion
	}
}
