/// <summary>
/// Base for handlers that receive a changed context property as split name parts plus its value;
/// Use fetches services from the container.
/// </summary>
public abstract class AContextEventHandler {

    public abstract void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue);

    protected AContextEventHandler(IServiceContainer container) {
        Container = container;
    }

    protected IServiceContainer Container{get;set;}

    public T Use<T>()where T:class, IModelService, IServiceBase{
        return Container.Use<T>();
    }
}
