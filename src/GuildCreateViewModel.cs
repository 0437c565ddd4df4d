/*
 * Holds the name typed for a new guild and carries out creation. While a guild exists, Name
 * mirrors that guild's name, and it is emptied when there is none. CreateGuild checks the shared
 * creation rule and passes the name to the parent GuildEditViewModel, which builds the full
 * arguments. It then switches the parent dialog to the info page. CancelCreation returns to the
 * join page.
 */
using Garsatia.Core.Config;
using Guilds.Models;
using Guilds.SharedLogic;
using Guilds.Models.Services;
using Parsing;
using System.Linq;

public class GuildCreateViewModel : ViewModelBase, IClearable
{
    /// <summary>
    /// Starts empty so Name never returns null before the first set.
    /// </summary>
    private string _name = string.Empty;

    public GuildCreateViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
        Binder.BindProperty(Use<IDataCenter>().Guild, g => g.CurrentGuild, PropertyChanged);
    }


    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
            PropertyChanged(() => Name);
        }
    }

    internal int CreationCost
    {
        get
        {
            return Use<IDataCenter>().Definitions.GuildOptions.GuildCreationCost;
        }
    }

    private void PropertyChanged(Guild oldValue, Guild newValue)
    {
        if(oldValue != null)
        {
            Binder.Release();
        }
        if (newValue != null)
            Binder.BindProperty(Use<IDataCenter>().Guild.CurrentGuild, g => g.Name, (o,n) =>
                {
                    Name = n;
                });
        else
           Name = string.Empty;
    }

    public bool CanCreateGuild
    {
        get
        {
            // The check uses default creation arguments, not the typed name, description or
            // emblem.
            return Use<IGuildSharedLogicQueries>().CanCreateGuild(new GuildCreationArguments()).IsOk();
        }
    }

    public void SetContentCaseEmblem()
    {
        
        DialogGuildsViewModel dialogGuildsVM = this.FindParent<DialogGuildsViewModel>();
        GuildEditViewModel editModel = this.FindParent<GuildEditViewModel>();
        // First throws if the edit view model has no emblem icon child, or the dialog has no
        // emblem editor child.
        GuildEmblemIconViewModel iconVM = editModel.Children.OfType<GuildEmblemIconViewModel>().First();
        Emblem emblem = iconVM.Emblem;
        GuildEmblemViewModel emblemVM = dialogGuildsVM.Children.OfType<GuildEmblemViewModel>().First();
        // The editor receives Emblem.Copy of the icon's emblem rather than the icon's own object.
        // PropertyChangeEmblem then announces it.
        emblemVM.Emblem = Emblem.Copy(emblem);
        emblemVM.PropertyChangeEmblem();
        this.FindParent<DialogGuildsViewModel>().ContentCases = DialogGuildsViewModel.EContentCases.Emblem;
    }

    public void CreateGuild()
    {
        // The rule is repeated here, so a caller that skips the mediator's check still creates
        // nothing when creation is not allowed.
        if (!CanCreateGuild)
            return;
        GuildEditViewModel editModel = Parents.OfType<GuildEditViewModel>().First();
        editModel.CreateGuild(Name);
        Parents.OfType<DialogGuildsViewModel>().First().ContentCases = DialogGuildsViewModel.EContentCases.Info;
    }

    public void CancelCreation()
    {
        Parents.OfType<DialogGuildsViewModel>().First().ContentCases = DialogGuildsViewModel.EContentCases.Join;
    }

    public void Clear()
    {
        Name = string.Empty;
    }
}
