// Stand-in for the game's fake-user entry listed by IFakeUserContainer.FakeUsers; no caller reads one yet.
public class FakeUserEntry
{
}
