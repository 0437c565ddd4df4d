/*
 * Shows the guild house, opening its screen on every tap with no initialisation check. It starts
 * the guild tutorial scenario when the model's state changes into 2 from any other state. The
 * constructor's state subscription is removed in Destroy.
 */
using GameData.Models.Map;
using UnityEngine;

public class GuildHouseMapObjectView : MapObjectView<GameData.Models.Map.GuildHouseMapObjectModel>
{
	/// <summary>
	/// View for GuildHouseMapObject
	/// </summary>
	public GuildHouseMapObjectView(GuildHouseMapObjectModel model, IServiceContainer container) : base(model, container)
	{
		Debug.LogError("Called GuildHouseMapObjectView()");
		model.OnStateIdChanged += TryExecuteGuildTutorial;
	}

	private void TryExecuteGuildTutorial(ObjectModelStateChangedEvent obj)
	{
		if(obj.PreviousStateId != 2 && obj.Model.StateId == 2)
			this.Use<IScenarioService>().StartScenario<GuildTutorialScenario>(null);
	}

	public override void Destroy()
	{
		base.Destroy();
		Model.OnStateIdChanged -= TryExecuteGuildTutorial;
	}

	public override void ShowScreen()
	{
		GuiManager.I.ShowScreen<ScreenGuildHouseMediator>().Init(this);
	}
}
