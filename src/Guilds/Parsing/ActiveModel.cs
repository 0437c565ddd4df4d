/*
 * Base classes for models that resolve services through an IServiceContainer. Use forwards to the
 * container, and the Binder is created lazily on first access from the container's
 * IModelBindingService, then reused for the model's lifetime. DataCenterModel adds an abstract
 * Clear that subclasses implement to drop their subscriptions.
 */
using System.Linq.Expressions;
using Guilds.Models;
using Guilds.Tools;
using JetBrains.Annotations;
using UnityEngine;

namespace Guilds.Parsing
{
    public abstract class ActiveModel : INotifyingEntity
    {
        #region Constructors

        protected ActiveModel( IServiceContainer container ) { Container = container; }

        #endregion

        #region Properties

        [NotNull] protected IServiceContainer Container { get; private set; }

        [NotNull]
        protected ModelBindingService.Binder Binder
        {
            get
            {
                // Created on first access, so the container must supply IModelBindingService by
                // then, not when the constructor runs.
                if ( _binder == null )
                {
                    _binder = new ModelBindingService.Binder( Use<IModelBindingService>() );
                }
                return _binder;
            }
        }

        #endregion

        #region Methods

        [NotNull]
        protected T Use<T>() where T : class, IModelService { return Container.Use<T>(); }

        #endregion

        #region Fields

        private ModelBindingService.Binder _binder;

        #endregion
    }

    /// <summary>
    /// Active data - understands lifetime
    /// </summary>
    public abstract class DataCenterModel : ActiveModel, IDataCenterModel, IClearable
    {
        public abstract void Clear();

        #region Methods

        public DataCenterModel( IServiceContainer container ) : base( container ) { }

        #endregion
    }
}
