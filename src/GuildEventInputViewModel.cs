/*
 * Supplies the guild event input's state: whether the local player may write events, and whether
 * the placeholder or the clear button shows. The constructor watches the current guild and its
 * member list, so a change to the local player's membership raises IsEnabled again.
 */
using System.Linq.Expressions;
using Guilds.Models;
using Guilds.Models.Services;
using Guilds.SharedLogic;

public class GuildEventInputViewModel : ViewModelBase
{
    #region Private Fields
    private string _inputLabel;
    #endregion
    #region Constructors

    public GuildEventInputViewModel(IServiceContainer container, IViewModelFactory factory)
        : base(container, factory)
    {
        // Builds the lambda member => member.CurrentGuild by hand so the binder can watch the
        // guild model's CurrentGuild.
        var member = Expression.Parameter(typeof (GuildModel), "member");
        //for initializing
        BindMembers(Use<IDataCenter>().Guild.CurrentGuild);
        //for changing
        Binder.BindProperty(Use<IDataCenter>().Guild,
            Expression.Lambda<System.Func<GuildModel, Guild>>(
                Expression.Property(member, typeof(GuildModel).GetProperty("CurrentGuild")),
                member), (value, newValue) =>
                {
                    BindMembers(newValue);
                });
    }

    private void BindMembers(Guild newValue)
    {
        // With no guild, nothing is bound.
        if (newValue != null)
            Binder.BindDictionary(Use<IDataCenter>().Guild.CurrentGuild, member => member.GuildMembers, UpdateMe);
    }

    private void UpdateMe(Parsing.DictionaryEvent @event, UserId key, GuildMember item)
    {
        // Only added or updated entries for the local user matter; removals and other members are
        // ignored.
        if (@event != Parsing.DictionaryEvent.ItemAdded && @event != Parsing.DictionaryEvent.ItemUpdated) return;
        if (item.UserId != Use<IConfig>().UserId) return;
        PropertyChanged(() => IsEnabled);
    }

    #endregion
    #region Public Properties
    public bool PlaceholderVisibility
    {
        get
        {
            // PlaceholderVisibility and ClearButtonVisibility are always opposite: null or empty
            // text gives true and false, while "abc" gives false and true.
            return string.IsNullOrEmpty(InputLabel);
        }
    }

    public bool ClearButtonVisibility
    {
        get
        {
            return !string.IsNullOrEmpty(InputLabel);
        }
    }

    public string InputLabel
    {
        get
        {
            return _inputLabel;
        }
        set
        {
            _inputLabel = value;
            PropertyChanged(() => PlaceholderVisibility);
            PropertyChanged(() => ClearButtonVisibility);
        }
    }
    #endregion
    #region Public Methods

    public void SetInputLabel(string value)
    {
        InputLabel = value;
    }

    public bool IsEnabled
    {
        get
        {
            var clan = Use<IDataCenter>().Guild.PlayerGuildMember;
            // Enabled only when the player has a guild member entry with AllowWriteEvents set.
            return clan != null && clan.AllowWriteEvents;
        }
    }

    public void AnnouncementAddCommand(string eventText)
    {
        Use<IGuildSharedLogicCommands>().AnnouncementAddCommand(new AnnouncementAddArguments { Text = eventText });
    }
    #endregion
}
