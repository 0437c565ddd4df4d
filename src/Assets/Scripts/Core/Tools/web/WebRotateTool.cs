/*
 * Web rotate tool that reuses the move tool's picking and confirm flow. It turns the picked object
 * one step and switches the cursor between move and rotate.
 */
using Assets.Scripts.Core.Cursors;

namespace Assets.Scripts.Core.Tools.web
{
    public class WebRotateTool : WebMoveTool
    {
        public WebRotateTool(MapView _view, IActionEventListener _actionEventDispatcher, MapObjectDragger _dragger) : base(_view, _actionEventDispatcher, _dragger)
        {
        }

        public override string Name
        {
            get { return "rotate"; }
        }

        public override void OnClick(MouseProxyEvent _event)
        {
            // This is true only when no object was targeted before this click, so the rotation and
            // cursor change happen only on the click that picks an object.
            bool isStarted = (mTargetView == null);
            base.OnClick(_event);

            if (isStarted && mTargetView != null)
            {
                AdditionalAction(global::AdditionalAction.ROTATE);
                CursorManager.I.SetCursor(Cursors.Cursors.Move); 
            }
        }

        public override void Confirm()
        {
            base.Confirm();
            CursorManager.I.SetCursor(Cursors.Cursors.Rotate); 
        }
    }
}
