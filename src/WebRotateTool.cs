/*
 * Rotates map objects with a tap: a press and release on the same view starts a rotation. When the
 * view raises RotationCompleted, it becomes the target again and the tool confirms.
 * _rotatingObjects holds the views with a rotation under way, so the same view cannot start a
 * second one. Cancel confirms each of them before the base cancel.
 */
using System.Collections.Generic;

public class WebRotateTool : WebMoveTool
{
    private List<IMapObjectView> _rotatingObjects;
    private IMapObjectView _currentTarget;

    public WebRotateTool(IServiceContainer container, IMapObjectDragger dragger) : base(container, dragger)
    {
        CancelAfterConfirmation = false;
        _rotatingObjects = new List<IMapObjectView>();
    }

    public override string Name { get { return "move"; } }

    public override void OnClick(MouseProxyEvent evt)
    {
        if (evt.TargetView == null)
            return;
        // Remembers the pressed view so OnRelease can require the press and the release to hit the
        // same view.
        _currentTarget = (IMapObjectView)evt.TargetView;
    }

    public override void OnRelease(MouseProxyEvent evt)
    {
        if (_currentTarget == null || _currentTarget != evt.TargetView)
            return;

        RotateTarget(_currentTarget);
    }

    private void RotateTarget(IMapObjectView targetView)
    {
        if (_rotatingObjects.Contains(targetView))
            return;

        _rotatingObjects.Add(targetView);
        // The handler is removed again in ConfirmRotation, so each rotation confirms exactly once.
        targetView.RotationCompleted += ConfirmRotation;

        SetTargetObjects(targetView);

        AdditionalAction(global::AdditionalAction.ROTATE);
    }

    private void ConfirmRotation(IMapObjectView targetView)
    {

        targetView.RotationCompleted -= ConfirmRotation;
        _rotatingObjects.Remove(targetView);

        SetTargetObjects(targetView);

        Confirm();
    }

    public override void Cancel()
    {
        // The count is read once, and each ConfirmRotation call removes the entry at index 0. With
        // three pending views, the loop makes three calls and always takes index 0.
        int i = _rotatingObjects.Count;
        while (i-- > 0)
        {
            ConfirmRotation(_rotatingObjects[0]);
        }
        base.Cancel();
    }
}
