// GUI framework: the view model of the shared dialogs (yes/no, wait,
// loading, help), which keep their state in their widgets.
public class DialogViewModel : ViewModelBase
{
    public DialogViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }
}
