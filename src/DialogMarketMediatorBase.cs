// Shop dialog base: what callers open (ShowDialog<DialogMarketMediatorBase>) and Init, the shop dialog (DialogMarketMediator) being its one kind.
public abstract class DialogMarketMediatorBase : GuiMediatorBaseViewModel<DialogMarketViewModel>
{
	/// <summary>Opens at a category and tab, or at an item; with neither, at the category chooser.</summary>
	public abstract void Init(string gotoCaregory = null, string gotoTab = null, string selectItem = null,
		bool backButtonToStage0 = true, bool controlCamera = true, IMarketFilter filter = null);
}
