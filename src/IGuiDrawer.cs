/// <summary>
/// Service with one OnGui callback; IIMGuiDrawingService subscribes and unsubscribes these drawers.
/// </summary>
public interface IGuiDrawer : IServiceBase
{
    void OnGui();
}
