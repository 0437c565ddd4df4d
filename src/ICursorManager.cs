/*
 * Cursor service contract: Init, bind or unbind map object views, set and read the current cursor,
 * and ask which view is moving.
 */
using UnityEngine;


public interface ICursorManager : IServiceBase, IResettable
{
    void Init();

    void BindObject(IMapObjectView _view);
    void UnbindObject(IMapObjectView _view);

    Cursors CurrentCursor { get; }

    void SetCursor(Cursors _cursorType);

    bool IsMapObjectMoving(IMapObjectView _view);
    IMapObjectView GetMovingMapObject();
}
