/*
 * View model for a private role-change message. Its text joins the localized new role with the
 * guild name, which stays empty until guild info loads. Init clears the old guild and requests the
 * one in data.GuildId. When loading ends, the text and the guild are raised again.
 */
using Guilds.Models;
using Guilds.Models.Messages.Incoming;

namespace Guilds
{
    public class RoleChangingPrivateMessageViewModel: GuildMessageBaseViewModel<RoleChangingPrivateMessage>
    {
        public RoleChangingPrivateMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory) { }

        public string MessageText
        {
            get { return Use<ILocale>().Get("your_role_changed", role, guildName); }
        }

        private string guildName
        {
            get  { return GuildInfo == null ? string.Empty : GuildInfo.Name; }
        }

        private string role
        {
            get { return Use<ILocale>().Get(MessageAttribute.GetMessageByEnum(data.NewRole)); }
        }

        protected override void Init(uGUI.Carousel.IData _data)
        {
            if (_data == data) return;

            // The guild is cleared first, so the text does not show the previous message's guild
            // name while the new one loads.
            GuildInfo = null;
            base.Init(_data);

            PropertyChanged(() => MessageText);
            GetGuildInfo(data.GuildId);
        }

        protected override void NotifyPropertyChangedOnGuildLoaded()
        {
            PropertyChanged(() => MessageText);
            PropertyChanged(() => GuildInfo);
        }
    }
}
