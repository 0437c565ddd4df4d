/*
 * Holds the emblem being edited and moves it between the preview icon child, the guild edit screen
 * and the dialog content state. It starts from Emblem.Copy of the current guild's emblem, or from
 * a default emblem when the player has no guild.
 */
using Guilds.Models;
using Guilds.Models.Services;
using Guilds.SharedLogic;
using System.Linq;
public class GuildEmblemViewModel : ViewModelBase
{
    #region Properties
    private Emblem _emblem;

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
    #endregion
    #region Public
    public void PropertyChangeEmblem()
    {
        PropertyChanged(() => Emblem);
        // First throws when no GuildEmblemIconViewModel child exists, so the preview child must be
        // created before any edit reaches here.
        Children.OfType<GuildEmblemIconViewModel>().First().Emblem = Emblem;
    }

    public void SaveEmblem()
    {
        // Takes the preview child's emblem as the saved one, then walks up to
        // DialogGuildsViewModel and down through GuildEditViewModel to hand it to the edit
        // screen's icon.
        Emblem = Children.OfType<GuildEmblemIconViewModel>().First().Emblem;
        var viewModel =
            Parents.OfType<DialogGuildsViewModel>().First().Children.OfType<GuildEditViewModel>().First().Children.OfType<
                GuildEmblemIconViewModel>().First();
        viewModel.Emblem = Emblem;
    }

    public void SetContentCaseCreate()
    {
        Parents.OfType<DialogGuildsViewModel>().First().ContentCases = DialogGuildsViewModel.EContentCases.Edit;
    }

    public string[] GetBackgroundsByDef()
    {
        return Use<IDataCenter>().Definitions.GuildEmblemTextures.Backgrounds.ToArray();
    }

    public string[] GetShieldsByDef()
    {
        return Use<IDataCenter>().Definitions.GuildEmblemTextures.Shields.ToArray();
    }

    public string[] GetSymbolsByDef()
    {
        return Use<IDataCenter>().Definitions.GuildEmblemTextures.Symbols.ToArray();
    }

    public void UpdateDependentViewModel()
    {
        Children.OfType<GuildEmblemIconViewModel>().First().Emblem = Emblem;
    }
    #endregion
    #region Constructors

    public GuildEmblemViewModel(IServiceContainer container, IViewModelFactory factory)
        : base(container, factory)
    {
        Emblem = Use<IDataCenter>().Guild.CurrentGuild != null ? Emblem.Copy(Use<IDataCenter>().Guild.CurrentGuild.Emblem) :
            Emblem.CreateDefaultEmblem(Use<IDataCenter>().Definitions.GuildOptions);
    }
    #endregion
}
