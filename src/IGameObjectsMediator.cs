using System;
/// <summary>
/// creates functionality, which can smoothly change view for model - used in situations, when additional animated objects have to be created
/// </summary>
public interface IGameObjectsMediator : IServiceBase
{
    void RecreateAll(Action callBack);
    /// <summary>
    /// Recreates one model's view; RecreateAll reports completion through callBack.
    /// </summary>
    IObjectView RecreateView(IObjectModel model, bool ignoreVisibility = false);
}
