// Drag input on map views: while the current tool drags objects, a touch that starts on a map object's Clickable is the tool's
// (pressed at its start, so the tool takes the object up, and released at its end), so the camera does not pan under it.
using System.Collections.Generic;

namespace GameInput
{
    public class DragViewInputHandler : AInputListener
    {
        private IToolManager mToolManager;
        private readonly Dictionary<string, Clickable> mPressed = new Dictionary<string, Clickable>();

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
            if (mToolManager == null || mToolManager.CurrentTool == null || !mToolManager.CurrentTool.CapturedDrag)
                return false;
            bool caught = false;
            foreach (var e in input)
            {
                Clickable pressed;
                if (e.CurrentType == InputEvent.Type.Start)
                {
                    pressed = ClickViewInputHandler.ClickableAt(e.CurrentPosition);
                    if (pressed == null)
                        continue;
                    mPressed[e.CurrentEventId] = pressed;
                    pressed.Click(e);
                }
                else if (!mPressed.TryGetValue(e.CurrentEventId, out pressed))
                    continue;
                else if (e.CurrentType == InputEvent.Type.End || e.CurrentType == InputEvent.Type.Back)
                {
                    mPressed.Remove(e.CurrentEventId);
                    pressed.Release(e);
                }
                caught = true;
            }
            return caught;
        }

        public override void OnInputFinished()
        {
        }

        public override void Reset()
        {
            mPressed.Clear();
        }
    }
}
