// Drag input on map views: while the current tool drags an object, every touch is the tool's, so the camera does not pan under it.
using System.Collections.Generic;

namespace GameInput
{
    public class DragViewInputHandler : AInputListener
    {
        private IToolManager mToolManager;

        public DragViewInputHandler()
        {
            Enabled = true;
        }

        public override int Priority
        {
            get { return 20; }
        }

        public void SetToolManager(IToolManager toolManager)
        {
            mToolManager = toolManager;
        }

        public override bool OnInputCatched(IEnumerable<InputEvent> input)
        {
            return mToolManager != null && mToolManager.CurrentTool != null && mToolManager.CurrentTool.CapturedDrag;
        }

        public override void OnInputFinished()
        {
        }

        public override void Reset()
        {
        }
    }
}
