using UnityEngine;

/// <summary>
/// Dlf tournament tab base. Base class for tabs in the tournament dialog.
/// </summary>
public class DLFTournamentTabBase<T> : GuiMediatorBaseViewModel<T> where T : Assets.Scripts.GameData.ViewModels.DLFTournamentTabBaseViewModel
{
    /// <summary>
    /// Gets the dialog tournament mediator.
    /// </summary>
    /// <value>The dialog tournament mediator.</value>
    public DLFDialogTournamentMediator DialogTournamentMediator { get; protected set; }

    /// <summary>
    /// Init the specified tab with the tournament mediator to which it belongs.
    /// </summary>
    public virtual void Init(DLFDialogTournamentMediator dialogTournamentMediator)
    {
        // Stored so a tab can reach the dialog that owns it; must be called before any tab logic
        // uses DialogTournamentMediator, which stays null until then.
        DialogTournamentMediator = dialogTournamentMediator;
    }

    /// <summary>
    /// Gets the type of the view.
    /// </summary>
    /// <value>The type of the view.</value>
    public override ViewType ViewType
    {
        // Tabs live inside the tournament dialog, so they report as child components rather than
        // standalone views.
        get { return ViewType.ChildComponent; }
    }

    /// <summary>
    /// Called when the component is destroyed. Does necessary cleanup.
    /// </summary>
    protected override void OnDispose()
    {
        // Event mappings are dropped before base cleanup so no handler fires on a tab that is
        // being torn down.
        mEvents.UnmapAll();
        base.OnDispose();
    }

    /// <summary>
    /// Refreshes the contents of the tab.
    /// </summary>
    public virtual void Refresh()
    {
    }
}
