// Stand-in for the game's service marker: a service that models and shared logic use.
public interface IModelService : IServiceBase
{
}
