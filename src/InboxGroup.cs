// Bunch of inbox items that IInboxManager.OpenNextItems opens; no caller reads one yet.
public class InboxGroup
{
}
