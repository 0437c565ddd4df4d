// MuteWithDialogScenarioViewModel: the user that the mute confirmation asks about, muted on confirm.
using Guilds.Models;
using Guilds.Models.Services;
using Guilds.SharedLogic;

public class MuteWithDialogScenarioViewModel : ViewModelBase
{
	public MuteWithDialogScenarioViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory) {}

	public UserId UserId { get; set; }

	public string UserName { get; set; }

	public void Mute()
	{
		this.Use<IGuildSharedLogicCommands>().UpdateMute(new MutingArguments
		{
			IsMuted = true,
			UserId = UserId
		});
	}
}
