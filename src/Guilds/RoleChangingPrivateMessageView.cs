/*
 * Unity view for a private message telling the player their role in a guild changed. It shows the
 * localized text in a label and the guild's emblem through a nested icon view.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using GuildChat;
using GuildChat.uGUI;
using Guilds.Models;
using Guilds.Models.Messages.Incoming;
using UnityEngine;
using UnityEngine.UI;

namespace Guilds
{
    [PlatformSpecificView(RunPlatform.All, typeof(RoleChangingPrivateMessageView), "RoleChangingPrivateMessage")]
    [MediatorUgui(0.5f)]
    public class RoleChangingPrivateMessageView: MessageBaseView<RoleChangingPrivateMessageViewModel, RoleChangingPrivateMessage>
    {
        [SerializeField]
        private Text messageLabel;

        [SerializeField]
        private GuildIconView guildIcon;

        public IGuildInfo GuildInfo
        {
            get { return guildIcon.ViewModel.Guild; }
            set { guildIcon.ViewModel.Guild = value; }
        }
        public string MessageText
        {
            get { return messageLabel.text; }
            set { messageLabel.text = value; }
        }

        /// <summary>
        /// After the base bindings are set up, the label text and the icon's guild are bound to the
        /// view model. Raising those properties there updates the UI.
        /// </summary>
        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            this.Bind(() => MessageText, vm => vm.MessageText);
            this.Bind(() => GuildInfo, vm => vm.GuildInfo);
        }
    }
}
