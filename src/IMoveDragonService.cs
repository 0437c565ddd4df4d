/*
 * Moves a dragon object, with a callback and an optional map-shown callback.
 */
using System;

public interface IMoveDragonService : IViewService, IServiceBase {
    void Move(IMovableObject dragon, Action action, Action onShowMapAction = null);
}
