// Stand-in for the game's model binding service: keeps the bindings that views and models make on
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
        private enum Kind { Property, Branch, Dictionary, List }

        private class Binding
        {
            public Binder Owner;
            public INotifyingEntity Entity;
            public string Name;
            public Kind Kind;
            public Delegate Callback;
        }

        private readonly List<Binding> _bindings = new List<Binding>();

        public void OnDictionaryChanged(INotifyingEntity entity, string name, DictionaryEvent @event, object key, object item)
        {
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
            _bindings.RemoveAll(b => ReferenceEquals(b.Entity, entity));
        }

        public void Release(Binder binder)
        {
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
            Action<object, object> callback = (o, n) => propertyChanged(Cast<TValue>(o), Cast<TValue>(n));
            Add(binder, entity, propertyExpression, Kind.Property, callback);
        }

        public void BindBranch<TEntity, TValue>(Binder binder, TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression,
                                                Action branchChanged) where TEntity : INotifyingEntity
        {
            Add(binder, entity, propertyExpression, Kind.Branch, branchChanged);
        }

        public void BindDictionary<TEntity, TKey, TValue>(Binder binder, TEntity entity, Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression,
                                                          DictionaryChanged<TKey, TValue> dictionaryChanged) where TEntity : INotifyingEntity
        {
            DictionaryChanged callback = (name, e, key, item) => dictionaryChanged(e, Cast<TKey>(key), Cast<TValue>(item));
            Add(binder, entity, dictionaryExpression, Kind.Dictionary, callback);
        }

        public void BindList<TEntity, TValue>(Binder binder, TEntity entity, Expression<Func<TEntity, List<TValue>>> listExpression,
                                              ListChanged<TValue> listChanged) where TEntity : INotifyingEntity
        {
            Action<IList> callback = list => listChanged((List<TValue>)list);
            Add(binder, entity, listExpression, Kind.List, callback);
        }

        public void BindDictionaryUnsafe(Binder binder, INotifyingEntity entity, Expression dictionaryExpression, DictionaryChanged dictionaryChanged)
        {
            Add(binder, entity, dictionaryExpression, Kind.Dictionary, dictionaryChanged);
        }

        public void Reset()
        {
            _bindings.Clear();
        }

        private void Add(Binder binder, INotifyingEntity entity, Expression expression, Kind kind, Delegate callback)
        {
            _bindings.Add(new Binding { Owner = binder, Entity = entity, Name = ReflectUtils.GetMemberInfo(expression).Name, Kind = kind, Callback = callback });
        }

        /// <summary>A copy, so a callback may bind or release while the notice runs.</summary>
        private List<Binding> Matching(INotifyingEntity entity, string name, Kind kind)
        {
            return _bindings.Where(b => ReferenceEquals(b.Entity, entity) && b.Name == name && b.Kind == kind).ToList();
        }

        private static T Cast<T>(object value)
        {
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

            public void Release(INotifyingEntity entity)
            {
                _service.Release(this, entity);
            }

            public void Release<TEntity, TValue>(TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression) where TEntity : INotifyingEntity
            {
                _service.Release(this, entity, ReflectUtils.GetMemberInfo(propertyExpression).Name);
            }
        }
    }
}
