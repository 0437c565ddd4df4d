// Guilds dialog model: which content the dialog shows (ContentCases) and the
// guild it shows, handed on to its guild info and member list children.
using System.Linq;
using Guilds.Models;

public class DialogGuildsViewModel : ViewModelBase
{
    /// <summary>
    /// Info: a guild's info with members and announcements; InfoOnly: the same with no actions;
    /// Edit: the player's guild settings; Join: search and create for a player with no guild;
    /// Emblem: the emblem editor; SearchResult: a guild found elsewhere (info and members);
    /// Full: the whole dialog on the given guild.
    /// </summary>
    public enum EContentCases
    {
        Info,
        InfoOnly,
        Edit,
        Join,
        Emblem,
        SearchResult,
        Full
    }

    private EContentCases _contentCases;
    private IGuildInfo _guildInfo;

    public DialogGuildsViewModel(IServiceContainer container, IViewModelFactory factory)
        : base(container, factory)
    {
        _contentCases = CurrentGuild != null ? EContentCases.Info : EContentCases.Join;
        _guildInfo = CurrentGuild;
        // Leaving the guild turns the dialog to search and create; joining one shows it.
        Binder.BindProperty(Use<IDataCenter>().Guild, g => g.CurrentGuild, (o, n) =>
        {
            if (n == null && (o == null || ReferenceEquals(_guildInfo, o)))
            {
                GuildInfo = null;
                ContentCases = EContentCases.Join;
            }
            else if (n != null && _contentCases == EContentCases.Join)
            {
                GuildInfo = n;
                ContentCases = EContentCases.Info;
            }
        });
    }

    public EContentCases ContentCases
    {
        get { return _contentCases; }
        set
        {
            _contentCases = value;
            PropertyChanged(() => ContentCases);
        }
    }

    /// <summary>The guild shown (the player's own by default); its info and member list children follow it.</summary>
    public IGuildInfo GuildInfo
    {
        get { return _guildInfo; }
        set
        {
            _guildInfo = value;
            if (value != null)
            {
                foreach (GuildInfoViewModel info in Children.OfType<GuildInfoViewModel>())
                    info.GuildInfo = value;
                foreach (GuildMembersListViewModel members in Children.OfType<GuildMembersListViewModel>())
                    members.GuildInfo = value;
            }
            PropertyChanged(() => GuildInfo);
        }
    }

    public bool IsMyGuild
    {
        get { return CurrentGuild != null && (_guildInfo == null || _guildInfo.GuildId.Value == CurrentGuild.GuildId.Value); }
    }

    private Guild CurrentGuild
    {
        get { return Use<IDataCenter>().Guild.CurrentGuild; }
    }
}
