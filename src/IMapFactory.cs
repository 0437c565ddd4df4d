/// <summary>
/// Provides methods to get view for the model.
/// </summary>
public interface IMapFactory : IServiceBase
{
    /// <summary>
    /// Creates map object view for the specified object model.
    /// </summary>
    IObjectView CreateView(IObjectModel model);
    /// <summary>
    /// Gives the order in which the views for models should be created.
    /// </summary>
    int GetViewCreationOrder(IObjectModel model);
}
