/*
 * Thin view model for the friends dialog that forwards Facebook connect and permission calls to
 * the IFaceBookHelper service.
 */
using System;

public class DialogFriendsViewModel : ViewModelBase
{
	public DialogFriendsViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory) { }

	public bool FBRequerePermissions { get { return Use<IFaceBookHelper>().RequereNewPermissions(); } }

    /// <summary>
    /// The callback is passed straight through; when and whether it runs is decided by the helper.
    /// </summary>
    public void ConnectFB(Action<ReloadResaon, bool> reloadCallback)
	{
		Use<IFaceBookHelper>().Connect(reloadCallback);
	}

    public void FBCheckPermissions(Action<ReloadResaon, bool> callback)
	{
		Use<IFaceBookHelper>().CheckPermissions(callback);
	}
}
