// Fake-user entry listed by IFakeUserContainer.FakeUsers; no caller reads one yet.
public class FakeUserEntry
{
}
