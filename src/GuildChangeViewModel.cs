/*
 * Exposes the current guild's name to the change screen and keeps it current. It watches the data
 * center's CurrentGuild, binds to each new guild's Name, and raises a Name change on every switch.
 * ChangeGuild hands the save to the parent GuildEditViewModel, then turns the parent dialog to its
 * info page.
 */
using Garsatia.Core.Config;
using Guilds.Models;
using Parsing;
using System.Linq;

public class GuildChangeViewModel : ViewModelBase
{
    public GuildChangeViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
        Binder.BindProperty(Use<IDataCenter>().Guild, p => p.CurrentGuild, GuildChanged);
    }

    public string Name
    {
        get
        {
            // Returns an empty string when there is no current guild.
            return Use<IDataCenter>().Guild.CurrentGuild == null ? string.Empty : Use<IDataCenter>().Guild.CurrentGuild.Name;
        }
    }

    private void GuildChanged(Guild oldGuild, Guild newGuild)
    {
        if(newGuild != null)
            Binder.BindProperty(newGuild, p => p.Name, (string o, string n) =>  PropertyChanged(() => Name));
        else if(oldGuild != null)
        {
            Binder.Release(oldGuild);
        }
        PropertyChanged(() => Name);
    }

    public void ChangeGuild()
    {
        var changeViewModel = Parents.OfType<GuildEditViewModel>().First();
        changeViewModel.ChangeGuild();
        ToInfo();
    }

    internal void ToInfo()
    {
        Parents.OfType<DialogGuildsViewModel>().First().ContentCases = DialogGuildsViewModel.EContentCases.Info;
    }
}
