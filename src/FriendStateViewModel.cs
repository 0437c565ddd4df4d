/// <summary>
/// Exposes one check, true only when a HelpInfo's GetSunAvailable result is zero.
/// </summary>
public class FriendStateViewModel : ViewModelBase
{
	public FriendStateViewModel(IServiceContainer container, IViewModelFactory factory)
		: base(container, factory)
	{
	}


	public bool IsSunAvailable(HelpInfo info)
	{
		return info.GetSunAvailable() == 0;
	}
}
