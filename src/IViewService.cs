// Stand-in for the game's service marker: a service that views and GUI code use.
public interface IViewService : IServiceBase
{
}
