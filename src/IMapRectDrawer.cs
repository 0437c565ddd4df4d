/*
 * Binds and unbinds map object views for map rectangle drawing.
 */
using Assets.Scripts.Common;

public interface IMapRectDrawer : IServiceBase {
    void Bind(IMapObjectView view);
    void Unbind(IMapObjectView view);
    void UnbindAll();
}
