// ITimeRangedEventListener: the key under which NotificationCenter tells observers that a time-ranged event (claw, pack) changed.
public interface ITimeRangedEventListener
{
}
