/*
 * Holds the emblem shown by the guild icon. On construction and on Clear, it takes Emblem.Copy of
 * the current guild's emblem. When there is no guild, it uses a default built from the guild
 * options.
 */
using Garsatia.Core.Config;
using Guilds.Models;
using Guilds.SharedLogic;

public class GuildEmblemIconViewModel : ViewModelBase, IClearable
{
    Emblem _emblem;

    public GuildEmblemIconViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
        Clear();
    }

    public void Clear()
    {
        Emblem = Use<IDataCenter>().Guild.CurrentGuild != null ? Emblem.Copy(Use<IDataCenter>().Guild.CurrentGuild.Emblem) : Emblem.CreateDefaultEmblem(Use<IDataCenter>().Definitions.GuildOptions);
    }


    public Emblem Emblem
    {
        get
        {
            return _emblem;
        }
        set
        {
            _emblem = value;
            PropertyChanged(() => Emblem);
        }
    }
}
