/*
 * Tells the guild tutorial whether the "build_guild_house" quest is complete, reading the quest
 * model afresh on every access.
 */
using GameData.Models;

public class GuildTutorialScenarioViewModel : ViewModelBase
{
	public GuildTutorialScenarioViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory) {}

	public bool GuildQuestComplete
	{
		get { return this.Use<IDataCenter>().QuestModel.IsQuestComplete("build_guild_house"); }
	}
}
