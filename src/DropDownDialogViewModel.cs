/// <summary>
/// Common base view model for drop-down dialogs, adding nothing itself.
/// </summary>
public class DropDownDialogViewModel: ViewModelBase
{
    public DropDownDialogViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }
}
