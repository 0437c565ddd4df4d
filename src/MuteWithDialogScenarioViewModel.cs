// Stand-in for the game's MuteWithDialogScenarioViewModel: the chat user that the mute confirmation names and mutes.
using Guilds.Models;
using Guilds.SharedLogic;
using Guilds.Models.Services;

public class MuteWithDialogScenarioViewModel : ViewModelBase
{
    public MuteWithDialogScenarioViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory) {}

    public UserId UserId { get; set; }

    public string UserName { get; set; }

    /// <summary>Toggles the user in the guild black list, as the context menu does.</summary>
    public void Mute()
    {
        BlackList list = Use<IDataCenter>().Guild.Local.BlackList;
        Use<IGuildSharedLogicCommands>().UpdateMute(new MutingArguments
        {
            UserId = UserId,
            IsMuted = !list.Muted.ContainsKey(UserId)
        });
    }
}
