// Input event: one touch, mouse or scroll event with its position (the old InputManager.InputEvent derives from it).
using UnityEngine;

namespace GameInput
{
    public class InputEvent
    {
        /// <summary>
        /// In the handlers here, Start, Move and End follow one touch by its id, and Back also ends
        /// a touch but gives no click; Tap, DoubleTap and Scroll stand alone.
        /// </summary>
        public enum Type
        {
            Start,
            Move,
            MouseMove,
            End,
            Scroll,
            Back,
            Tap,
            DoubleTap
        }

        /// <summary>
        /// The defaults make a single touch with no scroll. All values are fixed here, since the
        /// setters are private.
        /// </summary>
        public InputEvent(Type type, string eventId, Vector2 position, int touchCount = 1, float scrollDelta = 0)
        {
            CurrentType = type;
            CurrentEventId = eventId;
            CurrentPosition = position;
            TouchCount = touchCount;
            ScrollDelta = scrollDelta;
        }

        public Type CurrentType { get; private set; }
        public int TouchCount { get; private set; }
        public string CurrentEventId { get; private set; }
        public Vector2 CurrentPosition { get; private set; }
        public float ScrollDelta { get; private set; }

        /// <summary>
        /// Puts every field on one line, for logs.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[InputEvent: CurrentType={0}, TouchCount={1}, CurrentEventId={2}, CurrentPosition={3}, ScrollDelta={4}]", CurrentType, TouchCount, CurrentEventId, CurrentPosition, ScrollDelta);
        }
    }
}
