/*
 * Binding contract between notifying entities and Binder owners. Bind calls register handlers for
 * a property, branch, dictionary or list chosen by a lambda expression. The On methods take change
 * reports naming the entity and member, and the Release overloads work by entity, by binder, by
 * binder and entity, or by binder, entity and name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Parsing
{
    public interface IModelBindingService : IModelService, IResettable, IServiceBase
    {
        /// <summary>
        /// Only the dictionary report carries an event kind, key and item; the list report passes
        /// the whole IList.
        /// </summary>
        void OnDictionaryChanged(INotifyingEntity entity, string name, DictionaryEvent @event, object key, object item);
        void OnListChanged(INotifyingEntity entity, string name, IList list);
        void OnBranchChanged(INotifyingEntity entity, string propertyName);
        void OnPropertyChanged(INotifyingEntity entity, string name, object oldValue, object newValue);

        void Release(INotifyingEntity entity);

        void Release(ModelBindingService.Binder binder);

        void Release(ModelBindingService.Binder binder, INotifyingEntity entity);

        /// <summary>
        /// The member to watch is given as an expression such as e =&gt; e.Level, so a renamed
        /// property fails at compile time instead of silently unbinding.
        /// </summary>
        void BindProperty<TEntity, TValue>(ModelBindingService.Binder binder, TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression,
                                            PropertyChanged<TValue> propertyChanged) where TEntity : INotifyingEntity;

        void BindBranch<TEntity, TValue>(ModelBindingService.Binder binder, TEntity entity, Expression<Func<TEntity, TValue>> propertyExpression,
                                         Action branchChanged) where TEntity : INotifyingEntity;

        void BindDictionary<TEntity, TKey, TValue>(ModelBindingService.Binder binder, TEntity entity,
                                                   Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression,
                                                   DictionaryChanged<TKey, TValue> dictionaryChanged) where TEntity : INotifyingEntity;

        void BindList<TEntity, TValue>(ModelBindingService.Binder binder, TEntity entity, Expression<Func<TEntity, List<TValue>>> listExpression,
                                       ListChanged<TValue> listChanged) where TEntity : INotifyingEntity;

        /// <summary>
        /// Takes a member name in addition to binder and entity, so it is the narrowest Release
        /// overload.
        /// </summary>
        void Release(ModelBindingService.Binder binder, INotifyingEntity entity, string name);

        /// <summary>
        /// Takes an untyped Expression and the untyped DictionaryChanged, so key and value types
        /// are not checked at compile time.
        /// </summary>
        void BindDictionaryUnsafe(ModelBindingService.Binder binder, INotifyingEntity entity, Expression dictionaryExpression,  DictionaryChanged dictionaryChanged);
    }
}
