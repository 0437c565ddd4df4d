// Stand-in for the game's DialogGuildRoleViewModel: the view model of the dialog that changes a guild member's role; it holds the member it is opened for.
public class DialogGuildRoleViewModel : ViewModelBase
{
    public DialogGuildRoleViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public UserInfo User { get; set; }
}
