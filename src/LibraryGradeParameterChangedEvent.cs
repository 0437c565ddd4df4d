// Library event: the library dialog switched between the attack and health parameter (no payload).
public class LibraryGradeParameterChangedEvent : IEvent
{
}
