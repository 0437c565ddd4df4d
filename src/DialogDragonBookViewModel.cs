// Dragon book view model: the dragon type the book opens on, and whether it opens on that dragon's info page.
public class DialogDragonBookViewModel : ViewModelBase
{
    public DialogDragonBookViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public string SelectedDragonId { get; set; }
    public bool IsDragonInfo { get; set; }
}
