/*
 * Presents a chat event saying a guild member's role changed. The text is built from the localized
 * new role and the user name of the user in SeizedById. Init resets the bindings and the cached
 * user, then raises change notifications. It then fetches that user from the cache or by download.
 * Once the user's Loaded flag is true, MessageText is raised again so the name appears.
 */
using Guilds.Models;
using Guilds.Models.Messages.Chat;

namespace Guilds
{
    public class RoleChangingEventMessageViewModel : MessageBaseViewModel<RoleChangingEventMessage>
    {
        private UserInfo _user;

        public RoleChangingEventMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory) { }

        public string MessageText
        {
            get { return Use<ILocale>().Get("user_role_changed", role, roleChangerUserName); }
        }

        public UserId UserId
        {
            get { return data.GuildMemberId; }
        }

        private string roleChangerUserName
        {
            // Until the user is fetched, the name is empty, so the first text has a blank changer
            // name.
            get { return _user == null ? string.Empty : _user.UserName; }
        }

        private string role
        {
            get { return Use<ILocale>().Get(MessageAttribute.GetMessageByEnum(data.NewRole)); }
        }

        protected override void Init(uGUI.Carousel.IData _data)
        {
            // Calling Init again with the same data is skipped, which keeps the existing binding
            // and the loaded user.
            if (_data == data) return;

            // Old bindings are released before the user is replaced, so an earlier user's Loaded
            // change does not refresh this message.
            Binder.Release();
            _user = null;

            base.Init(_data);

            PropertyChanged(() => MessageText);
            PropertyChanged(() => UserId);

            _user = Use<IInfoLoadingService>().GetUserFromCacheOrDownload(new SId<UserInfo>(data.SeizedById.HybridId));
            // This call runs by hand so that a user already loaded from the cache updates the text
            // at once.
            OnUserInfoLoadedChanged(_user.Loaded, _user.Loaded);
            Binder.BindProperty(_user, u => u.Loaded, OnUserInfoLoadedChanged);
        }

        private void OnUserInfoLoadedChanged(bool oldVal, bool newVal)
        {
            if (!newVal) return;

            PropertyChanged(() => MessageText);
        }
    }
}
