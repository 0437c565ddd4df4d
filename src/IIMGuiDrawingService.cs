/*
 * Registry where IGuiDrawer services subscribe and unsubscribe.
 */
using UnityEngine;

public interface IIMGuiDrawingService : IServiceBase
{
    void Subscribe(IGuiDrawer drawer);

    void Unsubscribe(IGuiDrawer drawer);
}
