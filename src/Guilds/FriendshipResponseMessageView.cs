using UnityEngine;
using UnityEngine.UI;

namespace Guilds
{
    using Common.Models;
    using Guilds.Models;
    using Guilds.Models.Messages.Incoming;
    using Guilds.Models.Requests;
    using GuildChat.uGUI;

    [MediatorUguiAttribute(0.5f)]
    [Garsatia.Gui.PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(FriendshipResponseMessageView), "FriendshipResponseMessage")]
    public class FriendshipResponseMessageView : MessageBaseView<FriendshipResponseMessageViewModel, Models.Messages.Incoming.FriendshipResponseMessage>
    {
        [SerializeField] private Text messageLabel;
        [SerializeField] private UserPanelView userPanel;
        [SerializeField] private Image requestIcon;
        [SerializeField] private Sprite spriteAdd;
        [SerializeField] private Sprite spriteDel;
        /// <summary>
        /// Serialized, unlike the join result card, so the tinted Image may be a child rather than
        /// the card's root.
        /// </summary>
        [SerializeField] private Image background;

        public string MessageText
        {
            get
            {
                return this.messageLabel.text;
            }
            set
            {
                this.messageLabel.text = value;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return this.background.color;
            }
            set
            {
                this.background.color = value;
            }
        }

        /// <summary>
        /// True only while spriteAdd is shown. False selects spriteDel.
        /// </summary>
        public bool IsSpriteAdd
        {
            get
            {
                return this.requestIcon.sprite == this.spriteAdd;
            }
            set
            {
                this.requestIcon.sprite = value ? this.spriteAdd : this.spriteDel;
            }
        }

        public Guilds.Models.UserId UserId
        {
            get
            {
                return this.userPanel.ViewModel.UserId;
            }
            set
            {
                this.userPanel.ViewModel.UserId = value;
            }
        }

        /// <summary>
        /// No OnCreate override is needed because the card has no buttons to wire.
        /// </summary>
        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            this.Bind(() => this.MessageText, vm => vm.MessageText);
            this.Bind(() => this.UserId, vm => vm.UserId);
            this.Bind(() => this.BackgroundColor, vm => vm.BackgroundColor);
            this.Bind(() => this.IsSpriteAdd, vm => vm.IsSpriteAdd);
        }
    }
}
