/// <summary>
/// View for DragonQuestMapObject
/// </summary>
public class DragonQuestObstacleMapObjectView : DragonObstacleMapObjectView
{
	public DragonQuestObstacleMapObjectView(DragonQuestObstacleMapObjectModel model, IServiceContainer container) : base (model, container)
	{
		model.OnStateIdChanged += StateIdChangeHandler;
		// The handler runs once on construction with a null event, besides on each state change.
		StateIdChangeHandler(null);
	}

	public override void ShowScreen()
	{
		if (!Initialized || Model.StateId == Model.Definition.States.Count - 1)
		{
			return;
		}
		// State 2 opens the quest-complete dialog in place of the obstacle screen; the last state
		// still opens nothing.
		if (Model.StateId == 2)
		{
			GuiManager.I.ShowDialog<DialogQuestCompleteMediator>().InitDragonQuest((DragonQuestObstacleMapObjectModel)Model);
		}
		else
		{
			GuiManager.I.ShowScreen<ScreenObstacleMediator>().Init(this);
		}
	}

	/// <summary>
	/// Empty override, so quest obstacles never create a preview.
	/// </summary>
	protected override void CreatePreview()
	{}

	public override void Destroy()
	{
		base.Destroy();
		Model.OnStateIdChanged -= StateIdChangeHandler;
	}

	void StateIdChangeHandler(ObjectModelEvent obj)
	{}
}
