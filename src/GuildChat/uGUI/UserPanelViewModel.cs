using Guilds.Models;

namespace GuildChat.uGUI
{
    /// <summary>
    /// A chat message's user: name and level come from the user info the info loading service holds
    /// or fetches for the UserId; IsMember marks a member of the player's guild.
    /// </summary>
    public class UserPanelViewModel : ViewModelBase
    {
        private UserId _userId;
        private UserInfo _userInfo;
        private bool _isMember;

        public UserPanelViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
        }

        public UserId UserId
        {
            get { return _userId; }
            set
            {
                _userId = value;
                _userInfo = value != null ? Use<IInfoLoadingService>().GetUserFromCacheOrDownload(value) : null;
                PropertyChanged(() => UserId);
                PropertyChanged(() => Name);
                PropertyChanged(() => Level);
            }
        }

        public string Name
        {
            get { return _userInfo != null ? _userInfo.UserName : string.Empty; }
        }

        public string Level
        {
            get { return _userInfo != null ? _userInfo.Level.ToString() : string.Empty; }
        }

        public bool IsMember
        {
            get { return _isMember; }
            set
            {
                _isMember = value;
                PropertyChanged(() => IsMember);
            }
        }
    }
}
