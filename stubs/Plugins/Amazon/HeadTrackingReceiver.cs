// Stand-in for the Amazon Fire head-tracking plug-in: this platform has no head tracking, so there is never an event.
public static class HeadTrackingReceiver
{
    public class HeadTrackingEvent
    {
        public bool isTracking;
        public float x;
        public float y;
    }

    public static HeadTrackingEvent lastEvent { get; private set; }
}
