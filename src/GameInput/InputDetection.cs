// Gesture detection: turns a frame's input events into taps, a drag and a pinch zoom.
using System.Collections.Generic;
using UnityEngine;

namespace GameInput
{
    public class InputDetection : IInputDetection
    {
        public class Drag
        {
            public Vector2 Delta { get; set; }
        }

        public class Movement
        {
            public bool HasTap { get; set; }
            public bool HasDoubleTap { get; set; }
            /// <summary>Positive to zoom in, as a fraction of the screen height.</summary>
            public float ZoomValue { get; set; }
            /// <summary>Delta as a fraction of the screen size.</summary>
            public Drag DragValue { get; set; }
        }

        /// <summary>
        /// The last seen screen position of each active touch. It is kept across Detect calls, so a
        /// Move in a later batch is measured from the earlier one.
        /// </summary>
        private readonly Dictionary<string, Vector2> mLast = new Dictionary<string, Vector2>();

        public bool IsDisposed { get; private set; }

        public void SetContainer(IServiceContainer container)
        {
        }

        public void OnContainerSet()
        {
        }

        public void Reset()
        {
            mLast.Clear();
        }

        /// <summary>
        /// Turns one batch of events into one Movement; only the touch positions carry over to the
        /// next call.
        /// </summary>
        public Movement Detect(IEnumerable<InputEvent> input)
        {
            var movement = new Movement { DragValue = new Drag() };
            // Max with 1 keeps the divisions below finite on a zero-sized screen.
            float height = Mathf.Max(1, Screen.height), width = Mathf.Max(1, Screen.width);
            // The spread is taken before the batch moves anything, so the zoom compares the
            // two-finger distance between batches.
            float spreadBefore = Spread(), moved = 0;
            Vector2 delta = Vector2.zero;
            foreach (var e in input)
            {
                switch (e.CurrentType)
                {
                    case InputEvent.Type.Tap:
                        movement.HasTap = true;
                        break;
                    case InputEvent.Type.DoubleTap:
                        movement.HasDoubleTap = true;
                        break;
                    case InputEvent.Type.Scroll:
                        // Scroll amounts are summed raw, unlike the pinch part added below.
                        movement.ZoomValue += e.ScrollDelta;
                        break;
                    case InputEvent.Type.Start:
                        mLast[e.CurrentEventId] = e.CurrentPosition;
                        break;
                    case InputEvent.Type.Move:
                        Vector2 last;
                        // A Move whose touch had no Start gives no delta, but the touch is tracked
                        // from here on.
                        if (mLast.TryGetValue(e.CurrentEventId, out last))
                        {
                            delta += e.CurrentPosition - last;
                            moved++;
                        }
                        mLast[e.CurrentEventId] = e.CurrentPosition;
                        break;
                    case InputEvent.Type.End:
                    case InputEvent.Type.Back:
                        mLast.Remove(e.CurrentEventId);
                        break;
                }
            }
            // Pinching wins over dragging. Example: a spread of 200 before and 260 after, on a
            // screen 1000 pixels high, adds 0.06. When the second finger only arrives in this
            // batch, spreadBefore is 0 and the batch falls through to the drag branch.
            if (mLast.Count == 2 && spreadBefore > 0)
                movement.ZoomValue += (Spread() - spreadBefore) / height;
            else if (moved > 0)
                movement.DragValue.Delta = new Vector2(delta.x / moved / width, delta.y / moved / height);
            return movement;
        }

        private float Spread()
        {
            // The order of the two values does not matter, since only their distance is used.
            if (mLast.Count != 2)
                return 0;
            var points = new List<Vector2>(mLast.Values);
            return (points[0] - points[1]).magnitude;
        }
    }
}
