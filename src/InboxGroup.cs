// Stand-in for the game's bunch of inbox items that IInboxManager.OpenNextItems opens; no caller reads one yet.
public class InboxGroup
{
}
