/// <summary>
/// Adds nothing to ViewModelBase; its constructor only passes the container and factory on.
/// </summary>
public class FriendsTabGroupViewModel : ViewModelBase
{
	public FriendsTabGroupViewModel(IServiceContainer container, IViewModelFactory factory)
		: base(container, factory)
	{
	}
}
