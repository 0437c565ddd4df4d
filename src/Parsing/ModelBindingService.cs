// Model binding service: keeps the bindings that views and models make on
// model properties, and calls them back when the model parser reports a change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Parsing
{
    public class ModelBindingService : ServiceBase, IModelBindingService
    {
        /// <summary>
        /// Property, branch, dictionary and list notices for the same member name reach different
        /// bindings.
        /// </summary>
        private enum Kind { Property, Branch, Dictionary, List }

        /// <summary>
        /// One registration holds the owner that releases it, the entity instance and member name
        /// it watches, and a callback whose exact delegate type depends on Kind.
        /// </summary>
        private class Binding
        {
            public Binder Owner;
            public INotifyingEntity Entity;
            public string Name;
            public Kind Kind;
            public Delegate Callback;
        }

        /// <summary>
        /// A flat list searched in full on every notice, and entities are matched by reference, not
        /// by Equals.
        /// </summary>
        private readonly List<Binding> _bindings = new List<Binding>();

        public void OnDictionaryChanged(INotifyingEntity entity, string name, DictionaryEvent @event, object key, object item)
        {
            // Each matching callback is cast back to the delegate type its Bind method stored for
            // this Kind.
            foreach (var b in Matching(entity, name, Kind.Dictionary))
                ((DictionaryChanged)b.Callback)(name, @event, key, item);
        }

        public void OnListChanged(INotifyingEntity entity, string name, IList list)
        {
            foreach (var b in Matching(entity, name, Kind.List))
                ((Action<IList>)b.Callback)(list);
        }

        public void OnBranchChanged(INotifyingEntity entity, string propertyName)
        {
            foreach (var b in Matching(entity, propertyName, Kind.Branch))
                ((Action)b.Callback)();
        }

        public void OnPropertyChanged(INotifyingEntity entity, string name, object oldValue, object newValue)
        {
            foreach (var b in Matching(entity, name, Kind.Property))
                ((Action<object, object>)b.Callback)(oldValue, newValue);
        }

        public void Release(INotifyingEntity entity)
        {
            // Drops every binding on the entity, whichever binder made it.
            _bindings.RemoveAll(b => ReferenceEquals(b.Entity, entity));
        }

        public void Release(Binder binder)
        {
            // Binders are compared by reference, so only this exact Binder's entries are removed.
            _bindings.RemoveAll(b => b.Owner == binder);
        }

        public void Release(Binder binder, INotifyingEntity entity)
        {
            _bindings.RemoveAll(b => b.Owner == binder && ReferenceEquals(b.Entity, entity));
        }

        public void Release(Binder binder, INotifyingEntity entity, string name)
        {
            _bindings.RemoveAll(b => b.Owner == binder && ReferenceEquals(b.Entity, entity) && b.Name == name);
        }

        public void BindProperty<TEntity, TValue>(Binder binder, TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression,
                                                  PropertyChanged<TValue> propertyChanged) where TEntity : INotifyingEntity
        {
            // Old and new values are cast back to TValue. Null becomes default(TValue), so a
            // value-type property reports 0 or false, and a value of another type throws
            // InvalidCastException.
            Action<object, object> callback = (o, n) => propertyChanged(Cast<TValue>(o), Cast<TValue>(n));
            Add(binder, entity, propertyExpression, Kind.Property, callback);
        }

        public void BindBranch<TEntity, TValue>(Binder binder, TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression,
                                                Action branchChanged) where TEntity : INotifyingEntity
        {
            // Branch callbacks get no values, only the fact that something under the member
            // changed.
            Add(binder, entity, propertyExpression, Kind.Branch, branchChanged);
        }

        public void BindDictionary<TEntity, TKey, TValue>(Binder binder, TEntity entity, Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression,
                                                          DictionaryChanged<TKey, TValue> dictionaryChanged) where TEntity : INotifyingEntity
        {
            // The wrapper drops the member name, and key and item are cast like property values.
            DictionaryChanged callback = (name, e, key, item) => dictionaryChanged(e, Cast<TKey>(key), Cast<TValue>(item));
            Add(binder, entity, dictionaryExpression, Kind.Dictionary, callback);
        }

        public void BindList<TEntity, TValue>(Binder binder, TEntity entity, Expression<Func<TEntity, List<TValue>>> listExpression,
                                              ListChanged<TValue> listChanged) where TEntity : INotifyingEntity
        {
            // The reported IList must be a List<TValue>, or the cast throws.
            Action<IList> callback = list => listChanged((List<TValue>)list);
            Add(binder, entity, listExpression, Kind.List, callback);
        }

        public void BindDictionaryUnsafe(Binder binder, INotifyingEntity entity, Expression dictionaryExpression, DictionaryChanged dictionaryChanged)
        {
            // The callback is stored as given, so it receives the member name and the untyped key
            // and item.
            Add(binder, entity, dictionaryExpression, Kind.Dictionary, dictionaryChanged);
        }

        public void Reset()
        {
            _bindings.Clear();
        }

        private void Add(Binder binder, INotifyingEntity entity, Expression expression, Kind kind, Delegate callback)
        {
            // Only the member name that ReflectUtils gives for the expression is kept, and the On
            // methods match it against the name the parser reports.
            _bindings.Add(new Binding { Owner = binder, Entity = entity, Name = ReflectUtils.GetMemberInfo(expression).Name, Kind = kind, Callback = callback });
        }

        /// <summary>A copy, so a callback may bind or release while the notice runs.</summary>
        private List<Binding> Matching(INotifyingEntity entity, string name, Kind kind)
        {
            return _bindings.Where(b => ReferenceEquals(b.Entity, entity) && b.Name == name && b.Kind == kind).ToList();
        }

        private static T Cast<T>(object value)
        {
            // Example: Cast<int>(null) gives 0, and Cast<string>(null) gives null.
            return value == null ? default(T) : (T)value;
        }

        /// <summary>One owner's bindings (a view's or a model's), released together.</summary>
        public class Binder
        {
            private readonly IModelBindingService _service;

            public Binder(IModelBindingService service)
            {
                _service = service;
            }

            public void BindProperty<TEntity, TValue>(TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression, PropertyChanged<TValue> propertyChanged) where TEntity : INotifyingEntity
            {
                _service.BindProperty(this, entity, propertyExpression, propertyChanged);
            }

            public void BindDictionary<TEntity, TKey, TValue>(TEntity entity, Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression, DictionaryChanged<TKey, TValue> dictionaryChanged) where TEntity : INotifyingEntity
            {
                _service.BindDictionary(this, entity, dictionaryExpression, dictionaryChanged);
            }

            public void Release()
            {
                _service.Release(this);
            }

            /// <summary>
            /// Mirrors the source dictionary into the target one (entries passing the filter), now and
            /// on each later change of the source, and tells the target's listeners. Only the entries
            /// this stream brought in are removed again.
            /// </summary>
            public void StreamDictionary<TSource, TTarget, TKey, TValue>(TSource source, Expression<Func<TSource, Dictionary<TKey, TValue>>> sourceExpression,
                TTarget target, Expression<Func<TTarget, Dictionary<TKey, TValue>>> targetExpression, Func<TValue, bool> filter = null)
                where TSource : INotifyingEntity where TTarget : INotifyingEntity
            {
                // The accessors are compiled once and read again on each change, so the current
                // dictionary instances are used even after the source or target property is
                // replaced.
                Func<TSource, Dictionary<TKey, TValue>> read = sourceExpression.Compile();
                Func<TTarget, Dictionary<TKey, TValue>> readTarget = targetExpression.Compile();
                string targetName = ReflectUtils.GetMemberInfo(targetExpression).Name;
                // A key already in the target that the stream overwrites joins this set, and is
                // later removed like the stream's own entries.
                var streamed = new HashSet<TKey>();
                Action<TKey> remove = key =>
                {
                    Dictionary<TKey, TValue> to = readTarget(target);
                    TValue old;
                    // The key leaves the set even when the target no longer holds it. ItemRemoved
                    // is raised only for a key actually removed.
                    streamed.Remove(key);
                    if (to != null && to.TryGetValue(key, out old))
                    {
                        to.Remove(key);
                        _service.OnDictionaryChanged(target, targetName, DictionaryEvent.ItemRemoved, key, old);
                    }
                };
                Action<TKey, TValue> put = (key, item) =>
                {
                    if (item == null || (filter != null && !filter(item)))
                    {
                        if (streamed.Contains(key))
                            remove(key);
                        return;
                    }
                    Dictionary<TKey, TValue> to = readTarget(target);
                    // Reports ItemUpdated when the key was present and ItemAdded otherwise.
                    // Example: source {1:a, 2:b} with a filter rejecting b puts only 1, raising
                    // ItemAdded. If b later passes, an ItemUpdated on 2 in the source raises
                    // ItemAdded on the target.
                    bool had = to.ContainsKey(key);
                    to[key] = item;
                    streamed.Add(key);
                    _service.OnDictionaryChanged(target, targetName, had ? DictionaryEvent.ItemUpdated : DictionaryEvent.ItemAdded, key, item);
                };
                Action copyAll = () =>
                {
                    // A null source dictionary counts as empty, so every streamed key is removed.
                    Dictionary<TKey, TValue> from = read(source) ?? new Dictionary<TKey, TValue>();
                    // ToList snapshots the keys, because remove changes streamed while the loop
                    // runs.
                    foreach (TKey key in streamed.Where(k => !from.ContainsKey(k)).ToList())
                        remove(key);
                    foreach (KeyValuePair<TKey, TValue> pair in from.ToList())
                        put(pair.Key, pair.Value);
                };
                // The first copy runs before binding, so target listeners hear of existing entries
                // at once.
                copyAll();
                BindDictionary(source, sourceExpression, (e, key, item) =>
                {
                    switch (e)
                    {
                        case DictionaryEvent.ItemAdded:
                        case DictionaryEvent.ItemUpdated:
                            put(key, item);
                            break;
                        case DictionaryEvent.ItemRemoved:
                            if (streamed.Contains(key))
                                remove(key);
                            break;
                        // Any other dictionary event makes the stream re-sync the whole source.
                        default:
                            copyAll();
                            break;
                    }
                });
            }

            public void Release(INotifyingEntity entity)
            {
                _service.Release(this, entity);
            }

            public void Release<TEntity, TValue>(TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression) where TEntity : INotifyingEntity
            {
                // Releases only this binder's bindings on that entity under the expression's
                // member name, whatever their Kind.
                _service.Release(this, entity, ReflectUtils.GetMemberInfo(propertyExpression).Name);
            }
        }
    }
}
