using Guilds.Models;

namespace GuildChat.uGUI
{
	/// <summary>
	/// The user a message card names: setting UserId loads the user (from the cache or the
	/// server) and shows the name and level once loaded. IsMember marks a guild member.
	/// </summary>
	public class UserPanelViewModel : ViewModelBase
	{
		private UserId _userId;
		private UserInfo _user;

		public UserPanelViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
		{
		}

		public UserId UserId
		{
			get { return _userId; }
			set
			{
				if (_user != null)
					Binder.Release(_user, u => u.Loaded);
				_userId = value;
				_user = value == null ? null : Use<IInfoLoadingService>().GetUserFromCacheOrDownload(value);
				if (_user != null && !_user.Loaded)
					Binder.BindProperty(_user, u => u.Loaded, (o, n) => UserChanged());
				UserChanged();
			}
		}

		public bool IsMember { get; set; }

		public string UserName { get { return _user != null && _user.Loaded ? _user.UserName : string.Empty; } }

		public string Level { get { return _user != null && _user.Loaded ? _user.Level.ToString() : string.Empty; } }

		private void UserChanged()
		{
			PropertyChanged(() => UserId);
			PropertyChanged(() => UserName);
			PropertyChanged(() => Level);
		}
	}
}
