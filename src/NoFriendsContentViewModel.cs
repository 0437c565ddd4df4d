/*
 * Starts a Facebook connection through the IFaceBookHelper obtained via Use, handing it the
 * caller's reload callback.
 */
using System;


public class NoFriendsContentViewModel : ViewModelBase
{
	public NoFriendsContentViewModel(IServiceContainer container, IViewModelFactory factory)
		: base(container, factory)
	{
	}


	public void ConnectFb(Action<ReloadResaon, bool> reloadCallback)
	{
		Use<IFaceBookHelper>().Connect(reloadCallback);
	}
}
