/*
 * Applies script-side values (AJSValue) onto typed model objects through reflection, updating
 * existing instances in place. Parse, ParseDef and the public ParseProperty all lead into
 * ParseModel. With an empty path, ParseModel merges a whole value into an object, list or
 * dictionary. With a path, it hands off to the private ParseProperty, which descends one segment
 * at a time and may go back into ParseModel for nested parts. Where a value asks for a subtype,
 * instances are recreated through the "$metaType" lookup. Changes are reported as property, list,
 * dictionary and branch events to an optional binding service resolved when the container is set.
 */
using JsHelper = Scripts.Common.Helpers.JsHelper;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Guilds.Models;
using Guilds.Attributes;
using Parsing.Converters;
using Parsing.Attributes;
using System.Linq.Expressions;

using UWP;

namespace Parsing
{
	public class ModelParser : ServiceBase, IModelParser
	{
		/// <summary>
		/// Stays null until OnContainerSet runs with a container. Every notification path checks
		/// it, so parsing still works without it but reports nothing.
		/// </summary>
		private IModelBindingService _modelBindingService;

		/// <summary>
		/// Calls the base first, then resolves the binding service only when a container is
		/// actually present.
		/// </summary>
		public override void OnContainerSet() {
			base.OnContainerSet();
			if(Container != null) {
				_modelBindingService = Container.Use<IModelBindingService>();
			}
		}

		/// <summary>
		/// Key inside an object value that names the concrete subtype to build. GetType reads it,
		/// and ParseModel skips it so it is never looked up as a property.
		/// </summary>
		public const string MetaTypePropertyName = "$metaType";

		/// <summary>
		/// A SerializedName attribute replaces the CLR name before snake-casing, so the attribute's
		/// text is snake-cased too. For example, MaxLevel on a type in a Definitions namespace with
		/// no attribute becomes "max_level".
		/// </summary>
		public static string GetSerializedPropertyName(PropertyInfo propertyInfo)
		{
			string name = propertyInfo.Name;

			var serializedNameAttr = propertyInfo.GetAttribute<SerializedNameAttribute>();
			if(serializedNameAttr != null) {
				name = serializedNameAttr.Name;
			}

			if(ShouldSnakeCaseKey(propertyInfo.DeclaringType)) {
				return ToSnakeCase(name);
			} else {
				return name;
			}
		}

		#region Converters

		/// <summary>
		/// One shared converter backs every static basic-type check and conversion in this class.
		/// </summary>
		private static BasicTypesConverter _basicTypesConverter = new BasicTypesConverter();

		/// <summary>
		/// Same test as CanFromBasic: the converter can build this type from a raw value.
		/// </summary>
		public static bool IsBasic(Type type)
		{
			return CanFromBasic(type);
		}

		public static bool CanToBasic(Type type)
		{
			return _basicTypesConverter.CanConvert(type, ConvertMode.To);
		}

		public static bool CanFromBasic(Type type)
		{
			return _basicTypesConverter.CanConvert(type, ConvertMode.From);
		}
		
		/// <summary>
		/// Uses IsAssignableFrom, so subclasses of SId count as well.
		/// </summary>
		public static bool IsSId(Type type)
		{
			return typeof(SId).IsAssignableFrom(type);
		}

		/// <summary>
		/// Uses IsAssignableFrom, so subclasses of Id count as well.
		/// </summary>
		public static bool IsId(Type type)
		{
			return typeof(Id).IsAssignableFrom(type);
		}

		/// <summary>
		/// Throws for types the converter cannot write as basic values. CanCastTo relies on this
		/// name to compare two types.
		/// </summary>
		public static string ToBasicType(Type type)
		{
			if(!CanToBasic(type)) {
				throw new ArgumentException(type + " is not basic");
			}
			return _basicTypesConverter.HaxeTypeName(type);
		}

		/// <summary>
		/// Accepts only converter-supported types. The AJSValue overload of FromBasic tries the
		/// value's own TryAs before falling back to the converter.
		/// </summary>
		public static object ParseValue(Type type, AJSValue propertyValue)
		{
			if(CanFromBasic(type)) {
				return FromBasic(type, propertyValue);
			} else {
				throw new ArgumentException("Not basic type");
			}
		}

		/// <summary>
		/// Limited to structs; the boxed result of the non-generic overload is unboxed by the cast.
		/// </summary>
		public static T ParseValue<T>(AJSValue propertyValue) where T : struct
		{
			var type = typeof(T);
			return (T)ParseValue(type, propertyValue);
		}

		#endregion

		#region Parse AJSValue to typed objects

		/// <summary>
		/// Basic types are converted directly. Anything else is instantiated, with the subtype
		/// chosen from the value, and then filled with no path, no name and no host, so top-level
		/// list and dictionary events are not forwarded to the binding service.
		/// </summary>
		public object Parse(Type type, AJSValue propertyValue)
		{
			if(CanFromBasic(type)) {
				return FromBasic(type, propertyValue);
			}

			var obj = CreateInstance(type, propertyValue);
			ParseModel(obj, null, propertyValue, null, null);
			return obj;
		}

		public T Parse<T>(AJSValue propertyValue)
		{
			var type = typeof(T);
			return (T)Parse(type, propertyValue);
		}

		/// <summary>
		/// Fills an existing definition in place and passes it as host, so collection events inside
		/// it are reported against the definition.
		/// </summary>
		public void ParseDef<T>(T def, AJSValue propertyValue) where T : INotifyingEntity, IDefinition
		{
			ParseModel(def, null, propertyValue, null, def);
		}

		#endregion

		#region Parse AJSValue by Model's field

		/// <summary>
		/// With a null or empty path the object value is merged according to obj's runtime type:
		/// dictionary, list or plain object. With a path, ParseProperty does the work. An empty
		/// path with a non-object value falls through to the exception. objectName is the property
		/// on host that holds obj, and it labels collection events.
		/// </summary>
		public void ParseModel(object obj, List<string> propertyPath, AJSValue propertyValue, string objectName, INotifyingEntity host)
		{
			if((propertyPath == null || propertyPath.Count == 0) && propertyValue.IsObject) {
				var propertyObj = obj;
				var propertynames = propertyValue.GetPropertyNames();
				if(IsDictionary(propertyObj.GetType()))
				{
					var dict = (IDictionary)propertyObj;

					var keyType = GetKeyType(dict.GetType());
					var valueType = GetValueType(dict.GetType());

					// Snapshot taken before the merge, so keys added during the loop are never
					// treated as stale.
					var existingKeys = dict.Keys.Cast<object>().ToList();
					var givenKeys = new List<object>();

					foreach(var str in propertynames) {
						// Each property name is a string, so the raw-value FromBasic overload
						// turns it into the dictionary's key type.
						var key = FromBasic(keyType, str);
						givenKeys.Add(key);
						var innerPropertyValue = propertyValue[str];

						// Returns the current entry only when its type matches the subtype the
						// value asks for. On a mismatch or a null value, it removes the entry
						// (ItemRemoved) and returns null, so the add branch below rebuilds it.
						var existingItem = ReuseItem(dict, key, innerPropertyValue, objectName, host);
						if(existingItem != null)
						{
							// Value and basic entries cannot be changed in place, so the slot gets
							// a freshly converted value. Object entries are merged recursively,
							// which keeps their identity for anything bound to them.
							if(IsValue(null, valueType))
							{
								existingItem = FromBasic(valueType, innerPropertyValue);
							    dict[key] = existingItem;
							} else {
								ParseModel(existingItem, null, innerPropertyValue, null, host);
							}
							NotifyDictionary(host, objectName, DictionaryEvent.ItemUpdated, key, existingItem);
						}
						else
						{
							if(IsValue(null, valueType)) {
								existingItem = FromBasic(valueType, innerPropertyValue);
							} else {
								// SetId runs before the parse, so StateId properties start out
								// holding the key. A value that carries its own id field
								// overwrites it afterwards.
								existingItem = CreateInstance(valueType, innerPropertyValue);
								SetId(existingItem, key);
								ParseModel(existingItem, null, innerPropertyValue, null, host);
							}
							dict.Add(key, existingItem);
							NotifyDictionary(host, objectName, DictionaryEvent.ItemAdded, key, existingItem);
						}
					}

					// Keys present before but missing from the value are stale. Clearable items
					// are emptied and kept (ItemUpdated); others are removed (ItemRemoved) and
					// released. Example: existing {a,b} and value {b,c} give a removed, b updated,
					// c added, then one Updated.
					var removingKeys = existingKeys.Except(givenKeys).ToList();
					foreach(var pk in removingKeys)
					{
						var existingItem = dict[pk];
						var clearable = existingItem as IClearable;
						if(clearable != null) {
							clearable.Clear();
							NotifyDictionary(host, objectName, DictionaryEvent.ItemUpdated, pk, existingItem);
						} else {
							dict.Remove(pk);
							NotifyDictionary(host, objectName, DictionaryEvent.ItemRemoved, pk, existingItem);
							ReleaseEntity(existingItem);
						}
					}

					// The closing Updated event is also what triggers the branch notification for
					// objectName.
					NotifyDictionary(host, objectName, DictionaryEvent.Updated, null, null);
				}
				else if(IsList(obj.GetType()))
				{
					// Lists are rebuilt rather than merged. Every old item is released, the list
					// is cleared and items are recreated in array order, so item identities do not
					// survive a reparse.
					var list = (IList)propertyObj;
					foreach(var item in list) {
						ReleaseEntity(item);
					}
					list.Clear();

					var itemType = GetItemType(list.GetType());

					foreach(var innerPropertyValue in propertyValue.ToList())
					{
						// Basic items are converted directly. Other items each get their own
						// instance, whose subtype is chosen from that element's value.
						if(CanFromBasic(itemType)) {
							list.Add(FromBasic(itemType, innerPropertyValue));
						} else {
							var item = CreateInstance(itemType, innerPropertyValue);
							ParseModel(item, null, innerPropertyValue, null, host);
							list.Add(item);
						}
					}

					NotifyList(host, objectName, list);
				}
				else
				{
					// Each top-level field becomes a one-segment path. The object itself, not the
					// outer host, is passed as host, and a branch event follows each field.
					foreach(var propertyName in propertynames)
					{
						if(propertyName == MetaTypePropertyName) {
							continue;
						}
						var pp = new List<string>();
					    pp.Add(propertyName);
					    ParseProperty(propertyObj, pp, propertyValue[propertyName], propertyObj as INotifyingEntity);
					    NotifyBranch(propertyObj as INotifyingEntity, pp[0]);
					}
				}
				return;
			}

			// A non-empty path means only the addressed sub-part of obj is changed.
			if(propertyPath != null && propertyPath.Count >= 1)
			{
				ParseProperty(obj, propertyPath, propertyValue, obj as INotifyingEntity);
				NotifyBranch(obj as INotifyingEntity, propertyPath);
				return;
			}

			// Reached only for an empty path with a non-object value.
			throw new ArgumentException(string.Format("unknown case 1 ajs: {0} obj: {1} path: {2}", DebugLogs.D.ToString(propertyValue), DebugLogs.D.ToString(obj), DebugLogs.D.ToString(propertyPath)));
		}

		/// <summary>
		/// Resolves the first path segment through GetProperty. Then one of three things happens: a
		/// null value at the leaf clears the property, a leaf value is assigned or merged, or a
		/// longer path recurses into an object or a dictionary entry.
		/// </summary>
		private void ParseProperty(object obj, List<string> propertyPath, AJSValue propertyValue, INotifyingEntity host)
		{
			if(propertyPath == null || propertyPath.Any() == false) {
				throw new ArgumentException("propertyPath is null or empty " + obj + " " + propertyValue);
			}
			if(propertyValue == null) {
				throw new ArgumentNullException("propertyValue is null");
			}

			var propertyInfo = GetProperty(obj.GetType(), propertyPath[0]);
			if(propertyInfo == null) {
				// Unknown names are logged and skipped, so extra fields in incoming data do not
				// break a parse.
				DebugLogs.D.Log("Models", "Property path not found:" + string.Join(".", propertyPath.ToArray()) + "; for object:" + obj.GetType());
				return;
			}

			// At the leaf, null empties lists and dictionaries in place, keeping the instances
			// that listeners hold. Any other property is set to null, which also releases a
			// previous entity in SetPropetyValue.
			if(propertyPath.Count == 1 && propertyValue.IsNull)
			{
				if(IsDictionary(propertyInfo.PropertyType)) {
					var dict = (IDictionary)ReflectUtils.TryGetPropertyValue(obj, propertyInfo);
					if(dict != null) {
						dict.Clear();
						NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.Cleared, null, null);
					}
				} else if(IsList(propertyInfo.PropertyType)) {
					var list = (IList)ReflectUtils.TryGetPropertyValue(obj, propertyInfo);
					if(list != null) {
						list.Clear();
						NotifyList(host, propertyInfo.Name, list);
					}
				} else {
					SetPropetyValue(obj, propertyInfo, null);
				}
				return;
			}

			if(propertyPath.Count == 1)
			{
				// Value-typed properties are converted and assigned. Object, list and dictionary
				// properties need an object value. RecreateObject makes sure the instance has the
				// right concrete type before merging. Any other pairing, such as a scalar for an
				// object property, falls through to the throw.
				if(IsValue(propertyInfo))
				{
					SetBasicValue(obj, propertyInfo, propertyValue);
					return;
				}
				else if(propertyValue.IsObject)
				{
					if(IsObject(propertyInfo) || IsList(propertyInfo.PropertyType) || IsDictionary(propertyInfo.PropertyType)) {
						var targetObject = RecreateObject(obj, propertyInfo, propertyValue);
					    ParseModel(targetObject, null, propertyValue, propertyInfo.Name, host);
						NotifyBranch(obj as INotifyingEntity, propertyInfo.Name);
						return;
					}
				}

			}
			else if(propertyPath.Count > 1)
			{
				// Works on a copy, so the caller's path list is not shortened.
				var innerPath = new List<string>(propertyPath);
				innerPath.RemoveAt(0);

				// Without a value to read a subtype from, the existing instance is kept or one of
				// the declared type is created. Dictionaries also get their enum keys filled in.
				var targetObject = RecreateObject(obj, propertyInfo);
				if(IsObject(propertyInfo)) {
					ParseModel(targetObject, innerPath, propertyValue, propertyInfo.Name, host);
					NotifyBranch(obj as INotifyingEntity, propertyInfo.Name);
					return;
				} else if(IsDictionary(propertyInfo.PropertyType) && propertyPath.Count >= 2) {
					var dict = (IDictionary)targetObject;

					var keyType = GetKeyType(propertyInfo.PropertyType);
					var valueType = GetValueType(propertyInfo.PropertyType);

					var key = FromBasic(keyType, innerPath[0]);
					innerPath.RemoveAt(0);

					if(innerPath.Count > 0) {
						UpdateDictionaryItem(propertyPath, propertyValue, host, propertyInfo, innerPath, dict, valueType, key);
					} else {
						ParseDictionaryItem(propertyValue, host, propertyInfo, innerPath, dict, valueType, key);
					}

					NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.Updated, null, null);
					return;
				}
			}

			throw new ArgumentException(string.Format("unknown case 2 ajs: {0} obj: {1} path: {2}", DebugLogs.D.ToString(propertyValue), DebugLogs.D.ToString(obj), DebugLogs.D.ToString(propertyPath)));
		}

		/// <summary>
		/// Replaces or merges the whole item at one key. A null value removes an existing entry
		/// inside ReuseItem and then returns here as a no-op. A new item takes its subtype from the
		/// value and its id from the key.
		/// </summary>
		private void ParseDictionaryItem(AJSValue propertyValue, INotifyingEntity host, PropertyInfo propertyInfo, List<string> subPath, IDictionary dict, Type baseItemType, object key)
		{
			var item = ReuseItem(dict, key, propertyValue, propertyInfo.Name, host);

			if(item == null && propertyValue.IsNull) {
				return;
			}

			if(item == null)
			{
				item = CreateInstance(baseItemType, propertyValue);
				SetId(item, key);
				ParseModel(item, subPath, propertyValue, null, host);
				dict[key] = item;
				NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.ItemAdded, key, item);
			}
			else {
				ParseModel(item, subPath, propertyValue, null, host);
				NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.ItemUpdated, key, item);
			}
		}

		/// <summary>
		/// Applies a change to a field inside one entry. ReuseItem gets no value, so an existing
		/// entry is always kept whatever its type. A missing entry is logged and created from the
		/// base item type; no SetId runs on this path.
		/// </summary>
		private void UpdateDictionaryItem(List<string> propertyPath, AJSValue propertyValue, INotifyingEntity host, PropertyInfo propertyInfo, List<string> subPath, IDictionary dict, Type baseItemType, object key)
		{
			var existingItem = ReuseItem(dict, key, null, propertyInfo.Name, host);
			if(existingItem == null)
			{
				DebugLogs.D.LogWarning("Models", "Parsing changes for unknown object:" + string.Join(".", propertyPath.ToArray()));
				existingItem = CreateInstance(baseItemType);
				ParseModel(existingItem, subPath, propertyValue, null, host);
				dict[key] = existingItem;
				NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.ItemAdded, key, existingItem);
			}
			else {
				ParseModel(existingItem, subPath, propertyValue, null, host);
				NotifyDictionary(host, propertyInfo.Name, DictionaryEvent.ItemUpdated, key, existingItem);
			}
		}

		#endregion

		#region Set entity property

		/// <summary>
		/// Lookup order is: a public property whose SerializedName matches exactly, then a
		/// case-insensitive name match including non-public properties, then the snake_case name
		/// converted to PascalCase. For example, "max_level" fails the first two and matches
		/// MaxLevel.
		/// </summary>
		private PropertyInfo GetProperty(Type type, string name)
		{
			// search SerializedNameAttribute value
			var propertyInfoBySerializedName = type.GetProperties()
				.Select(p => new { p, attr = p.GetAttribute<SerializedNameAttribute>()})
				.Where(a => a.attr != null && a.attr.Name == name)
				.Select(a => a.p);

			var propertyInfo = propertyInfoBySerializedName.FirstOrDefault();
			if(propertyInfo != null) {
				return propertyInfo;
			}

			propertyInfo = type.GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if(propertyInfo != null) {
				return propertyInfo;
			}

			name = FromSnakeCase(name);

			propertyInfo = type.GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return propertyInfo;
		}

		public void SetProperty<TEntity, TValue>(TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression, TValue value, List<string> innerPropertyPath = null) where TEntity : INotifyingEntity
		{
			// Turns the CLR value into an AJSValue using the factory from IConfig, so local edits
			// take the same parsing and notification path as incoming data.
			var val = Scripts.Common.Helpers.JsHelper.JSValueUtil(Use<IConfig>().Factory).ConvertToJsValue(value);

			this.ParseProperty(entity, propertyExpression, val, innerPropertyPath);
		}

		public void ClearDictionary<TEntity, TKey, TValue>(TEntity entity, Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression, List<string> innerPropertyPath = null) where TEntity : INotifyingEntity
		{
			// The expression must resolve to a property. A null dictionary is left untouched.
			// Otherwise it is emptied in place with a single Cleared event.
			var propertyInfo = ReflectUtils.GetMemberInfo(dictionaryExpression) as PropertyInfo;

			if(propertyInfo == null) {
				throw new ArgumentException("Expression should be a leaf property expression");
			}

			var propertyName = propertyInfo.Name;
			var dict = (Dictionary<TKey, TValue>)propertyInfo.GetValue(entity, null);
			if(dict != null)
			{
				dict.Clear();
				NotifyDictionary(entity, propertyName, DictionaryEvent.Cleared, null, null);
			}
		}


		public void RemoveAll<TEntity, TKey, TValue>(TEntity entity, Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression, Predicate<KeyValuePair<TKey, TValue>> predicate, List<string> innerPropertyPath = null) where TEntity : INotifyingEntity
		{
			var propertyInfo = ReflectUtils.GetMemberInfo(dictionaryExpression) as PropertyInfo;

			if(propertyInfo == null) {
				throw new ArgumentException("Expression should be a leaf property expression");
			}
			var propertyName = propertyInfo.Name;
			var dict = (Dictionary<TKey, TValue>)propertyInfo.GetValue(entity, null);
			if(dict != null)
			{
				// Matches are collected first because removing from a Dictionary while enumerating
				// it throws. Clearable values are emptied and kept; all others are removed.
				List<KeyValuePair<TKey, TValue>> removingItems = new List<KeyValuePair<TKey, TValue>>();
				foreach(var pair in dict)
				{
					if(predicate(pair)) {
						removingItems.Add(pair);
					}
				}

				foreach(var pair in removingItems)
				{
					var clearable = pair.Value as IClearable;
					if(clearable != null) {
						clearable.Clear();
						NotifyDictionary(entity, propertyName, DictionaryEvent.ItemUpdated, pair.Key, pair.Value);
					} else {
						dict.Remove(pair.Key);
						NotifyDictionary(entity, propertyName, DictionaryEvent.ItemRemoved, pair.Key, pair.Value);
					}
				}
			}
		}

		public void FillDictionary<TEntity, TKey, TValue>(TEntity entity, Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression, Dictionary<TKey, TValue> sourceDictionary) where TEntity : INotifyingEntity
		{
			var propertyInfo = ReflectUtils.GetMemberInfo(dictionaryExpression) as PropertyInfo;

			if(propertyInfo == null) {
				throw new ArgumentException("Expression should be a leaf property expression");
			}
			var propertyName = propertyInfo.Name;
			// If the dictionary is null, a new one is assigned with a Created event. Otherwise
			// keys missing from the source are removed one by one. Then the dictionary is cleared
			// and every source pair is re-added by reference. Example: existing {a,b} and source
			// {b,c} give ItemRemoved a, Cleared, ItemAdded b, then ItemAdded c.
			var dict = (Dictionary<TKey, TValue>)propertyInfo.GetValue(entity, null);

			//create collection or remove unexisting keys
			if(dict == null)
			{
				dict = new Dictionary<TKey, TValue>();
				propertyInfo.SetValue(entity, dict, null);
				NotifyDictionary(entity, propertyName, DictionaryEvent.Created, null, null);
			}
			else
			{
				var removingKeys = dict.Keys.Except(sourceDictionary.Keys).ToArray();
				foreach(var key in removingKeys) {
					var removingItem = dict[key];
					dict.Remove(key);
					NotifyDictionary(entity, propertyName, DictionaryEvent.ItemRemoved, key, removingItem);
				}
			}

			dict.Clear();
			NotifyDictionary(entity, propertyName, DictionaryEvent.Cleared, null, null);
			foreach(var pair in sourceDictionary) {
				dict.Add(pair.Key, pair.Value);
				NotifyDictionary(entity, propertyName, DictionaryEvent.ItemAdded, pair.Key, pair.Value);
			}
		}

		/// <summary>
		/// Parse property INSIDE ENTITY
		/// </summary>
		public void ParseProperty<TEntity, TValue>(TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression, AJSValue propertyValue, List<string> innerPropertyPath = null) where TEntity : INotifyingEntity
		{
			// The property name is inserted at the front of innerPropertyPath. A list passed in by
			// the caller is modified: x => x.Stats with ["hp"] becomes ["Stats","hp"].
			var propertyInfo = ReflectUtils.GetMemberInfo(propertyExpression) as PropertyInfo;

			if(propertyInfo == null) {
				throw new ArgumentException("Expression should be a leaf property expression");
			}

			var propertyName = propertyInfo.Name;

			if(innerPropertyPath == null) {
				innerPropertyPath = new List<string>();
			}

			innerPropertyPath.Insert(0, propertyName);

			ParseProperty(entity, innerPropertyPath, propertyValue, entity);
			NotifyBranch(entity, innerPropertyPath);
		}

		#endregion

		#region Notifications

		/// <summary>
		/// Only the first segment is reported, so a change at any depth appears as a change to that
		/// entity's top-level property.
		/// </summary>
		private void NotifyBranch(INotifyingEntity entity, List<string> propertyPath)
		{
			if(propertyPath != null && propertyPath.Count > 0)
			{
				NotifyBranch(entity, propertyPath[0]);
			}
		}

		private void NotifyBranch(INotifyingEntity entity, string propertyName)
		{
			// Needs an entity, a non-empty name and a binding service; otherwise nothing is sent.
			if(entity != null && !string.IsNullOrEmpty(propertyName) && _modelBindingService != null)
			{
				_modelBindingService.OnBranchChanged(entity, propertyName);
			}
		}

		private void NotifyList(INotifyingEntity entity, string propertyName, IList list)
		{
			// A list change is followed by a branch event, even when the list event itself was
			// skipped.
			if(entity != null && _modelBindingService != null && propertyName != null) {
				_modelBindingService.OnListChanged(entity, propertyName, list);
			}
			NotifyBranch(entity, propertyName);
		}

		private void NotifyDictionary(INotifyingEntity entity, string propertyName, DictionaryEvent dictionaryEvent, object key, object item)
		{
			// Item-level events never raise a branch event; only Updated does. That is why batch
			// operations end with a single Updated.
			if(entity != null && propertyName != null && _modelBindingService != null) {
				_modelBindingService.OnDictionaryChanged(entity, propertyName, dictionaryEvent, key, item);
			}
			if(dictionaryEvent == DictionaryEvent.Updated)
			{
				NotifyBranch(entity, propertyName);
			}
		}

		/// <summary>
		/// Walks only when a binding service is set and obj is an INotifyingEntity. It visits
		/// mapped properties whose declared type implements INotifyingEntity, and recurses into
		/// nested objects and into the entries of dictionaries and lists.
		/// </summary>
		private void ReleaseEntity(object obj)
		{
			if(_modelBindingService != null && obj != null && obj is INotifyingEntity) {
				foreach(var p in obj.GetType().GetProperties()) {
					if(ShouldMapProperty(p) && typeof(INotifyingEntity).IsAssignableFrom(p.PropertyType)) {
						var objval = p.GetValue(obj, null);
						if(objval != null) {
							if(IsObject(p)) {
								ReleaseEntity(objval);
							} else if(IsDictionary(p.PropertyType)) {
								foreach(Pair<object, object> pair in (IDictionary)objval) {
									ReleaseEntity(pair.Data);
								}
							} else if(IsList(p.PropertyType)) {
								foreach(var item in (IList)objval) {
									ReleaseEntity(item);
								}
							}
						}
					}
				}
			}
		}

		#endregion

		#region Ids
		/// <summary>
		/// Writes the key into every StateId property. Example: an int key 7 and a property of an
		/// Id type: the types differ, the key is neither an enum nor an Id, so Activator builds the
		/// Id type from 7. Enum keys go through ToBasic first, and Id or SId keys are unwrapped
		/// with GetValue.
		/// </summary>
		private void SetId(object item, object id)
		{
			var idProperties = item.GetType().GetProperties().Where(UWPWrapper.HasAttribute<StateIdAttribute>).ToList();

			if(idProperties.Count == 0) {
				return;
			}

			foreach(var idProperty in idProperties)
			{
				var idType = idProperty.PropertyType;
				var keyType = id.GetType();
				if(keyType != idProperty.PropertyType) {
					if(keyType.IsEnum && CanToBasic(keyType)) {
						id = ToBasic(id);
					}
					if(IsId(keyType)) {
						id = ((Id)id).GetValue();
					} else if(IsSId(keyType)) {
						id = ((SId)id).GetValue();
					}
					if(IsId(idType) && keyType == typeof(int)) {
						id = Activator.CreateInstance(idType, id);
					} else if(IsSId(idType) && keyType == typeof(string)) {
						id = Activator.CreateInstance(idType, id);
					}
				}

				// After conversion the runtime type must equal the property type exactly, or the
				// assignment is refused with an exception.
				if(id.GetType() != idProperty.PropertyType) {
					throw new ArgumentException("Id property has type:" + idProperty.PropertyType.Name + ", but you're trying to set value of type:" + id.GetType().Name);
				}

				SetPropetyValue(item, idProperty, id);
			}
		}
		#endregion

		#region Object creation

		/// <summary>
		/// Keeps the current instance when its type equals the type the value asks for. A mismatch
		/// first sets the property to null, firing a change event and releasing the old entity, and
		/// then creates a replacement.
		/// </summary>
		private object RecreateObject(object obj, PropertyInfo propertyInfo, AJSValue propertyValue = null)
		{
			var targetObj = propertyInfo.GetValue(obj, null);

			var newType = propertyInfo.PropertyType;
			if(propertyValue != null) {
				newType = GetType(propertyInfo.PropertyType, propertyValue);
			}

			if(targetObj != null && newType != targetObj.GetType()) {
				SetPropetyValue(obj, propertyInfo, null);
				targetObj = null;
			}

			if(targetObj == null) {
				var newObj = CreateInstance(propertyInfo.PropertyType, propertyValue);
				SetPropetyValue(obj, propertyInfo, newObj);

				// InitializeDictionary runs on both new and reused dictionaries. It skips keys
				// already present, so repeated calls add nothing.
				if(IsDictionary(propertyInfo.PropertyType)) {
					InitializeDictionary((IDictionary)newObj);
					NotifyDictionary(obj as INotifyingEntity, propertyInfo.Name, DictionaryEvent.Created, null, null);
				}
				return newObj;
			}

			if(IsDictionary(propertyInfo.PropertyType)) {
				InitializeDictionary((IDictionary)targetObj);
			}

			return targetObj;
		}

		/// <summary>
		/// For enum-keyed dictionaries, adds one entry per enum member that is missing, each a new
		/// instance with its id set. Members whose value type cannot be instantiated are left out.
		/// </summary>
		private void InitializeDictionary(IDictionary dict)
		{
			var keyType = GetKeyType(dict.GetType());
			var valueType = GetValueType(dict.GetType());
			if(UWPWrapper.IsEnum(keyType))
			{
				foreach(var keyValue in Enum.GetValues(keyType)) {
					if(dict.Contains(keyValue)) {
						continue;
					}
					var value = CreateInstance(valueType);
					if(value == null) {
						continue;
					}
					dict.Add(keyValue, value);
					SetId(value, keyValue);
				}
			}
		}

		/// <summary>
		/// IsList guarantees a single generic argument for the types handled here.
		/// </summary>
		private Type GetItemType(Type listType)
		{
			return listType.GetGenericArguments()[0];
		}

		/// <summary>
		/// Dictionary&lt;,&gt; puts the key type first and the value type second.
		/// </summary>
		private Type GetKeyType(Type dictionaryType)
		{
			return dictionaryType.GetGenericArguments()[0];
		}

		private Type GetValueType(Type dictionaryType)
		{
			return dictionaryType.GetGenericArguments()[1];
		}

		/// <summary>
		/// A null value means the caller only wants the existing entry, with no type check and no
		/// removal. With a value, an entry that is null-valued or of the wrong subtype is removed,
		/// reported and released, and null is returned.
		/// </summary>
		private object ReuseItem(IDictionary dict, object key, AJSValue propertyValue, string dictPropertyName, INotifyingEntity host)
		{
			var dictType = dict.GetType();
			var baseItemType = GetValueType(dictType);
			Type newItemType = baseItemType;

			if(propertyValue != null) {
				newItemType = GetType(baseItemType, propertyValue);
			}

			object existingItem = null;
			if(dict.Contains(key)) {
				existingItem = dict[key];
			}

			if(existingItem != null)
			{
				// try remove wrong item
				if(propertyValue != null && (propertyValue.IsNull || newItemType != existingItem.GetType())) {
					dict.Remove(key);
					NotifyDictionary(host, dictPropertyName, DictionaryEvent.ItemRemoved, key, existingItem);
					ReleaseEntity(existingItem);
					return null;
				}
			}

			// return correct type
			if(existingItem != null && (propertyValue == null || existingItem.GetType() == newItemType)) {
				return existingItem;
			}
			// return null so we need to create a new object
			return null;
		}

		/// <summary>
		/// The concrete name comes from "$metaType", or else from the value's TypeName. If it
		/// differs from the base name, derived types are searched by simple name. A miss gives null
		/// for an abstract base, after logging an error, and the base type otherwise. Null and
		/// non-object values keep the base type.
		/// </summary>
		private static Type GetType(Type baseType, AJSValue propertyValue)
		{
			if(propertyValue == null) {
				throw new ArgumentNullException("propertyValue");
			}

			if(!propertyValue.IsNull && propertyValue.IsObject) {
				var concreteTypeName = propertyValue.HasProperty(MetaTypePropertyName) ? propertyValue[MetaTypePropertyName].AsString : propertyValue.TypeName;
				if(concreteTypeName != baseType.Name)
				{
					var derivedTypes = ReflectUtils.GetDerivedTypes(baseType);
					var concreteType = derivedTypes.FirstOrDefault(p => p.Name == concreteTypeName);
					if(concreteType == null && UWPWrapper.IsAbstract(baseType))
					{
						DebugLogs.D.LogError("Scripts", "Conrete type for metaType:" + concreteTypeName + " not found!");
						return null;
					} else if(concreteType != null) {
						baseType = concreteType;
					}
				}
			}

			return baseType;
		}

		private object CreateInstance(Type baseType, AJSValue propertyValue = null)
		{
			if(propertyValue != null) {
				baseType = GetType(baseType, propertyValue);
			}

			// Only public constructors are considered. A single-argument constructor taking an
			// IServiceContainer-compatible type is preferred and receives Container. Otherwise the
			// public parameterless one is used. If neither exists, the result is null.
			var ctorWithArg = baseType.GetConstructors().Select(ctor => new { ctor, args = ctor.GetParameters() }).Where(a => a.args.Length == 1).Where(a => typeof(IServiceContainer).IsAssignableFrom(a.args[0].ParameterType)).Select(a => a.ctor).FirstOrDefault();
			if(ctorWithArg != null) {
				return Activator.CreateInstance(baseType, Container);
			}

			var defaultCtor = baseType.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 0);
			if(defaultCtor != null) {
				return Activator.CreateInstance(baseType);
			}

			return null;
		}

		#endregion

		#region Values Conversions

		public static object FromBasic(Type type, object value)
		{
			// Raw-value overload, used for dictionary keys taken from property names. Unsupported
			// types throw.
			if(_basicTypesConverter.CanConvert(type, ConvertMode.From)) {
				return _basicTypesConverter.From(type, value);
			}
			throw new ArgumentException(string.Format("Cant create type:{0} value:{1}", type.Name, value));
		}

		/// <summary>
		/// Converts JsValue to basic type
		/// </summary>
		private static object FromBasic(Type type, AJSValue propertyValue)
		{
			// The value's own TryAs gets the first attempt; the converter is the fallback.
			object res;
			if(propertyValue.TryAs(type, out res)) {
				return res;
			}
			if(_basicTypesConverter.CanConvert(type, ConvertMode.From)) {
				return _basicTypesConverter.FromAJS(type, propertyValue);
			}
			throw new ArgumentException(string.Format("Cant create type:{0} ajs:{1}", type.Name, propertyValue));
		}

		public static object ToBasic(object value)
		{
			// Null passes through unchanged. Values the converter cannot write as basic throw.
			if(value == null) {
				return null;
			}
			var type = value.GetType();
			if(!CanToBasic(type)) {
				throw new ArgumentException("Value:" + value + " of type " + type + " is not basic!");
			}
			if(_basicTypesConverter.CanConvert(type, ConvertMode.To)) {
				return _basicTypesConverter.To(type, value);
			}
			return value;
		}

		private void SetBasicValue(object obj, PropertyInfo propertyInfo, AJSValue propertyValue)
		{
			// Converts with the property's declared type, so nullable and enum properties depend
			// on what the converter supports.
			SetPropetyValue(obj, propertyInfo, FromBasic(propertyInfo.PropertyType, propertyValue));
		}
		#endregion

		#region Values Setter

		private void SetPropetyValue(object obj, PropertyInfo propertyInfo, object value)
		{
			// The old value is read first so that change events and release decisions can compare
			// against it.
			var oldval = ReflectUtils.TryGetPropertyValue(obj, propertyInfo);

			// A read-only PropertyInfo is looked up again on its declaring type. GetProperty
			// includes non-public members, so it can find a version with a private setter.
			if(!propertyInfo.CanWrite && propertyInfo.DeclaringType != null) {
				var realprop = GetProperty(propertyInfo.DeclaringType, propertyInfo.Name);
				if(realprop.CanWrite) {
					propertyInfo = realprop;
				}
			}

			propertyInfo.SetValue(obj, value, null);
			
			if (_modelBindingService != null) {
				// The property event fires only when Equals reports a change. Clearing an entity
				// to null releases it. The branch event fires whenever a service is set.
				if(obj is INotifyingEntity && !Equals(oldval, value)) {
				    _modelBindingService.OnPropertyChanged((INotifyingEntity)obj, propertyInfo.Name, oldval, value);
				}
				
				if(oldval is INotifyingEntity && value == null) {
				    ReleaseEntity(oldval);
				}

				NotifyBranch(obj as INotifyingEntity, propertyInfo.Name);
			}
		}
		#endregion

		#region Checkers

		/// <summary>
		/// Anything that is not a value, a List&lt;&gt; or a Dictionary&lt;,&gt; counts as an
		/// object. The type argument is used only when propertyInfo is null, and an exception is
		/// thrown if both are missing.
		/// </summary>
		public static bool IsObject(PropertyInfo propertyInfo, Type type = null)
		{
			if(propertyInfo != null) {
				type = propertyInfo.PropertyType;
			}
			if(type == null) {
				throw new ArgumentException();
			}
			return !(IsValue(propertyInfo, type) || IsDictionary(type) || IsList(type));
		}

		/// <summary>
		/// True for CLR value types, which includes enums and structs, and for any type the
		/// converter can build from a raw value.
		/// </summary>
		public static bool IsValue(PropertyInfo propertyInfo, Type type = null)
		{
			if(propertyInfo != null) {
				type = propertyInfo.PropertyType;
			}
			if(type == null) {
				throw new ArgumentException();
			}
			return UWPWrapper.IsValueType(type) || IsBasic(type);
		}

		public static bool IsNullable(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
		}

		/// <summary>
		/// Matches only the exact List&lt;&gt; type. Subclasses or list interfaces fall through and
		/// are treated as objects.
		/// </summary>
		public static bool IsList(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		/// <summary>
		/// Matches only the exact Dictionary&lt;,&gt; type. Derived dictionaries are treated as
		/// objects.
		/// </summary>
		public static bool IsDictionary(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>);
		}

		public static bool ShouldMapProperty(PropertyInfo propertyInfo)
		{
			// Requires a public setter, excludes StateId properties whose Serialize flag is off,
			// and excludes compiler-generated properties and any property named "Loaded".
			return propertyInfo.CanWrite 
				&& propertyInfo.GetSetMethod() != null
				&& propertyInfo.GetSetMethod().IsPublic
				&& (!(propertyInfo.HasAttribute<StateIdAttribute>()) || propertyInfo.GetAttribute<StateIdAttribute>().Serialize)
				&& !propertyInfo.HasAttribute<CompilerGeneratedAttribute>()
				&& propertyInfo.Name != "Loaded";
		}
		#endregion

		#region Helpers

		public static bool IsDefRelatedType(Type type)
		{
			// A plain substring test on the namespace, so any namespace containing "Definitions"
			// anywhere in its name matches.
			return type.Namespace != null && type.Namespace.Contains("Definitions");
		}

		public static bool ShouldSnakeCaseValue(Type type)
		{
			// Values are lowercased for enums marked EnumToLowercase and for any type in a
			// definitions namespace.
			return type.HasAttribute<EnumToLowercaseAttribute>() || IsDefRelatedType(type);
		}

		public static bool ShouldSnakeCaseKey(PropertyInfo propertyInfo)
		{
			return ShouldSnakeCaseKey(propertyInfo.DeclaringType);
		}

		public static bool ShouldSnakeCaseKey(Type declaringType)
		{
			// Property names are snake-cased for types marked PropertiesToLowercase or declared in
			// a definitions namespace.
			return declaringType.HasAttribute<PropertiesToLowercaseAttribute>() || IsDefRelatedType(declaringType);
		}

		public static bool IsDefType(Type type)
		{
			// Enums inside definitions namespaces count as def-related but not as def types.
			return IsDefRelatedType(type) && !UWPWrapper.IsEnum(type);
		}

		public static string ToSnakeCase(string input)
		{
			// Each capital letter becomes an underscore plus its lowercase form, except a capital
			// in the first position. Example: "MaxHP" gives "max_h_p".
			var chars = input.ToCharArray();

			var sb = new StringBuilder(chars.Length * 2);
			for(int i = 0; i < chars.Length; i++) {
				if(char.IsUpper(chars[i])) {
					if(i > 0) {
						sb.Append('_');
					}
					sb.Append(char.ToLowerInvariant(chars[i]));
				} else {
					sb.Append(chars[i]);
				}
			}
			return sb.ToString();
		}

		public static string FromSnakeCase(string input)
		{
			// The first character is uppercased. Each underscore is dropped and the character
			// after it is uppercased, and a trailing underscore vanishes. Example: "max_h_p" gives
			// "MaxHP".
			var chars = input.ToCharArray();

			var sb = new StringBuilder(chars.Length * 2);
			for(int i = 0; i < chars.Length; i++) {
				if(i == 0) {
					sb.Append(char.ToUpperInvariant(chars[i]));
				} else if(chars[i] == '_') {
					i++;
					if(i < chars.Length) {
						sb.Append(char.ToUpperInvariant(chars[i]));
					}
				} else {
					sb.Append(chars[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns true if keyType's base type equals to type parameter.
		/// E.g. if LogicOperation (enum) equals to int type -> return true
		/// </summary>
		public static bool CanCastTo(Type keyType, Type type)
		{
			// An int-based enum matches int and any other enum matches string. Every other pair is
			// compared by converter type name, which throws if either side cannot be written as a
			// basic value.
			if(UWPWrapper.IsEnum(keyType)) {
				if(type == typeof(int) && EnumConverter.IsIntBased(keyType)) {
					return true;
				} else if(type == typeof(string) && !EnumConverter.IsIntBased(keyType)) {
					return true;
				}
			}
			return ToBasicType(keyType) == ToBasicType(type);
		}
		#endregion
	}
}
