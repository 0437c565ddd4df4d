// Inbox item as IInboxManager lists and removes it; no caller reads one yet.
public class InboxData
{
}
