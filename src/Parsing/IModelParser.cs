/*
 * Declares parsing of AJSValue data into entities: whole objects by property path, single
 * properties chosen by lambda expressions, dictionary edits, and typed or Type-driven parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Parsing
{
    public interface IModelParser : IModelService, IServiceBase
    {
        void ParseModel(object obj, List<string> propertyPath, AJSValue propertyValue, string objectName,
            INotifyingEntity host);

        /// <summary>
        /// The expression selects the target property on the entity, and innerPropertyPath defaults
        /// to null when it is omitted.
        /// </summary>
        void SetProperty<TEntity, TValue>(
            TEntity entity,
            Expression<Func<TEntity, TValue>> propertyExpression,
            TValue value,
            List<string> innerPropertyPath = null)
            where TEntity : INotifyingEntity;

        void ClearDictionary<TEntity, TKey, TValue>(
            TEntity entity,
            Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression,
            List<string> innerPropertyPath = null)
            where TEntity : INotifyingEntity;

        /// <summary>
        /// The predicate is tested against key-value pairs of the dictionary chosen by the
        /// expression.
        /// </summary>
        void RemoveAll<TEntity, TKey, TValue>(
            TEntity entity,
            Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression,
            Predicate<KeyValuePair<TKey, TValue>> predicate,
            List<string> innerPropertyPath = null)
            where TEntity : INotifyingEntity;

        /// <summary>
        /// Takes a ready dictionary as its source rather than an AJSValue, and has no
        /// innerPropertyPath parameter.
        /// </summary>
        void FillDictionary<TEntity, TKey, TValue>(
            TEntity entity,
            Expression<Func<TEntity, Dictionary<TKey, TValue>>> dictionaryExpression,
            Dictionary<TKey, TValue> sourceDictionary)
            where TEntity : INotifyingEntity;

        void ParseProperty<TEntity, TValue>(
            TEntity entity,
            Expression<Func<TEntity, TValue>> propertyExpression,
            AJSValue propertyValue,
            List<string> innerPropertyPath = null)
            where TEntity : INotifyingEntity;

        T Parse<T>(AJSValue propertyValue);

        /// <summary>
        /// Accepts only types that implement both INotifyingEntity and IDefinition, and returns
        /// nothing.
        /// </summary>
        void ParseDef<T>(T def, AJSValue propertyValue) where T : INotifyingEntity, IDefinition;

        /// <summary>
        /// Non-generic counterpart of Parse&lt;T&gt;, taking the target type at run time instead of
        /// as a type argument.
        /// </summary>
        object Parse(Type _sourceType, AJSValue _commandData);
    }
}
