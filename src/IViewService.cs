// Service marker: a service that views and GUI code use.
public interface IViewService : IServiceBase
{
}
