/*
 * Base for models that fetch services from the container given at construction: Use looks a
 * service up by type, and Binder wraps the binding service.
 */
namespace Parsing
{
    public abstract class ActiveModel : INotifyingEntity
    {

        private ModelBindingService.Binder _binder;

        protected ActiveModel(IServiceContainer container)
        {
            Container = container;
        }

        protected IServiceContainer Container { get; private set; }

        protected ModelBindingService.Binder Binder
        {
            get
            {
                // Lazy: the binding service is requested only on first access, and the same Binder
                // is reused afterwards.
                if (_binder == null)
                {
                    _binder = new ModelBindingService.Binder(Use<IModelBindingService>());
                }
                return _binder;
            }
        }

        protected T Use<T>() where T : class, IModelService
        {
            return Container.Use<T>();
        }
    }
}
