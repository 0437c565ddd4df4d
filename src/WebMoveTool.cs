/*
 * A MoveTool driven by event ids. A release with id "-1", or with no event, either picks a movable
 * object and starts dragging it, or resumes the drag already under way and confirms it. A click
 * with id "-2" rotates the target; any other click pauses the drag. Canceled is raised after the
 * base cancel.
 */
using System;

public class WebMoveTool : MoveTool
{
    public Action<WebMoveTool> Canceled;

    public WebMoveTool(IServiceContainer container, IMapObjectDragger dragger) : base(container, dragger)
    {

    }

    public override void OnClick(MouseProxyEvent evt)
    {
        if (_targetView == null)
           return;

        // Id "-2" rotates the target and then refreshes the dragger's selection offset; any other
        // click, or a click with no event, pauses the drag.
        if (evt.Event != null && evt.Event.CurrentEventId == "-2")
        {
            AdditionalAction(global::AdditionalAction.ROTATE);
            _dragger.UpdateSelectionOffset();
        }
        else
        {
            PauseDragTarget();
        }
    }

    public void StartDragTarget() 
    {
        if (_targetView != null && _targetModel != null) 
        {
            _dragger.StartDrag(_targetView, _targetModel.Definition.ObstacleType ?? 0, true, false);
        }
    }

    private void ResumeDragTarget()
    {
        _dragger.PauseDrag(false);
    }

    private void PauseDragTarget()
    {
        _dragger.PauseDrag(true);
    }

    public override void Cancel()
    {
        base.Cancel();

        if (Canceled != null)
        {
            Canceled(this);
        }
    }

    public override void OnRelease(MouseProxyEvent evt)
    {
        // Releases that carry an event with any id other than "-1" are ignored. A release with no
        // event passes this check but then only resumes the drag, without confirming.
        if (evt.Event != null && evt.Event.CurrentEventId != "-1")
            return;

        if (_targetView == null)
        {
            // The target view is cast to IMapObjectView; objects whose definition is not movable
            // are ignored.
            var def = ((IMapObjectView)evt.TargetView).Model.Definition;
            if (!IsMovable(def))
            {
                return;
            }

            SetTarget(evt.TargetView);
            StartDragTarget();
        }
        else 
        {
            ResumeDragTarget();
            if (evt.Event != null)
            {
                Confirm();
            }
        }
    }
}
