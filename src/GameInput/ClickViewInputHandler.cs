// Click input on map views: a touch that starts on a map object's Clickable is that object's; on release it is a click, then a release.
using System.Collections.Generic;
using UnityEngine;

namespace GameInput
{
    public class ClickViewInputHandler : AInputListener
    {
        /// <summary>Screen pixels a touch may move and still count as a click.</summary>
        public const float CLICK_MOVE_LIMIT = 20f;

        /// <summary>
        /// The Clickable pressed by each tracked touch, keyed by event id. Only a Start over a
        /// Clickable adds an entry, so a touch that began elsewhere is ignored until it ends.
        /// </summary>
        private readonly Dictionary<string, Clickable> mPressed = new Dictionary<string, Clickable>();
        /// <summary>
        /// The screen position where each tracked touch began. The move limit is measured from
        /// here, not from the previous position.
        /// </summary>
        private readonly Dictionary<string, Vector2> mStart = new Dictionary<string, Vector2>();
        /// <summary>
        /// Ids of tracked touches that once went past CLICK_MOVE_LIMIT. The mark stays even if the
        /// touch comes back near its start, and is cleared at the next Start or at the end.
        /// </summary>
        private readonly HashSet<string> mDragged = new HashSet<string>();

        public ClickViewInputHandler()
        {
            Enabled = true;
        }

        /// <summary>
        /// A constant priority, the same for every instance.
        /// </summary>
        public override int Priority
        {
            get { return 10; }
        }

        /// <summary>True when a touch that moved past the limit still clicks on release.</summary>
        protected virtual bool ClicksAfterDrag
        {
            get { return true; }
        }

        /// <summary>
        /// Walks the batch in order. Returns true when any event belonged to a touch this handler
        /// tracks, including the Start that began tracking it.
        /// </summary>
        public override bool OnInputCatched(IEnumerable<InputEvent> input)
        {
            bool caught = false;
            foreach (var e in input)
            {
                string id = e.CurrentEventId;
                switch (e.CurrentType)
                {
                    case InputEvent.Type.Start:
                        var clickable = ClickableAt(e.CurrentPosition);
                        if (clickable == null)
                            break;
                        // A repeated Start with the same id replaces the earlier press and its
                        // start point.
                        mPressed[id] = clickable;
                        mStart[id] = e.CurrentPosition;
                        mDragged.Remove(id);
                        caught = true;
                        break;
                    case InputEvent.Type.Move:
                        if (!mPressed.ContainsKey(id))
                            break;
                        // Example: from a start at (100,100), a move to (112,116) is 20 pixels
                        // away and is not past the limit; (113,117) is about 21.2 away and marks
                        // the touch dragged.
                        if ((e.CurrentPosition - mStart[id]).magnitude > CLICK_MOVE_LIMIT)
                            mDragged.Add(id);
                        caught = true;
                        break;
                    case InputEvent.Type.End:
                    case InputEvent.Type.Back:
                        Clickable pressed;
                        if (!mPressed.TryGetValue(id, out pressed))
                            break;
                        // Entries are removed before Click and Release run, so the touch is no
                        // longer tracked whatever those calls do.
                        mPressed.Remove(id);
                        mStart.Remove(id);
                        // Back ends the touch without a click. End clicks unless the touch was
                        // dragged and ClicksAfterDrag is false. Release always follows, after any
                        // click.
                        if (pressed != null && e.CurrentType == InputEvent.Type.End && (ClicksAfterDrag || !mDragged.Contains(id)))
                            pressed.Click(e);
                        if (pressed != null)
                            pressed.Release(e);
                        mDragged.Remove(id);
                        caught = true;
                        break;
                }
            }
            return caught;
        }

        public override void OnInputFinished()
        {
        }

        /// <summary>
        /// Forgets all tracked touches without calling Release on their Clickables.
        /// </summary>
        public override void Reset()
        {
            mPressed.Clear();
            mStart.Clear();
            mDragged.Clear();
        }

        /// <summary>The nearest Clickable under a screen point, or null.</summary>
        public static Clickable ClickableAt(Vector2 screenPosition)
        {
            Camera camera = Camera.main;
            // Without a main camera there is no ray, so nothing is clickable.
            if (camera == null)
                return null;
            Clickable nearest = null;
            float distance = float.MaxValue;
            // Every collider on the ray counts, and the Clickable may sit on the collider's object
            // or any parent. Example: hits at distances 5 and 3 that both carry Clickables give
            // the one at 3.
            foreach (var hit in Physics.RaycastAll(camera.ScreenPointToRay(screenPosition)))
            {
                var clickable = hit.collider.GetComponentInParent<Clickable>();
                if (clickable != null && hit.distance < distance)
                {
                    nearest = clickable;
                    distance = hit.distance;
                }
            }
            return nearest;
        }
    }
}
