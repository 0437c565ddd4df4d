/*
 * Shows the forge and opens its screen through the IGuiManager service; taps before the view is
 * initialised are ignored.
 */
using GameData.Models.Map;

public class ForgeMapObjectView : MapObjectView<ForgeMapObjectModel>
{
	/// <summary>
	/// View for ForgeMapObject
	/// </summary>
	public ForgeMapObjectView(ForgeMapObjectModel model, IServiceContainer container) : base (model, container)
	{}

	public override void ShowScreen()
	{
		if (!Initialized)
		{
			return;
		}
		this.Use<IGuiManager>().ShowScreen<ScreenForgeMediator>().Init(this);
	}
}
