// FindGuildType: the guild type filter of the guild search (GuildSearchViewModel.FindType).
public enum FindGuildType
{
    None,
    Any,
    Open,
    ByRequest
}
