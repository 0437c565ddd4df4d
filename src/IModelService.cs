// Service marker: a service that models and shared logic use.
public interface IModelService : IServiceBase
{
}
