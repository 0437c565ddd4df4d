using UnityEngine;
using UnityEngine.UI;

namespace Guilds
{
    using Common.Models;
    using Guilds.Models;
    using GuildChat;
    using GuildChat.uGUI;

    [MediatorUguiAttribute(0.5f)]
    [Garsatia.Gui.PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(EntryRequestResultMessageView), "EntryRequestResultMessage")]
    public class EntryRequestResultMessageView : MessageBaseView<EntryRequestResultMessageViewModel, Models.Messages.Incoming.EntryResponseMessage>
    {
        [SerializeField] private Text messageLabel;
        [SerializeField] private GuildIconView _guildIconView;
        [SerializeField] private Image requestIcon;
        [SerializeField] private Sprite spriteAdd;
        [SerializeField] private Sprite spriteDel;

        /// <summary>
        /// Not serialized. OnCreate fetches it from the card's own object, so that object must
        /// carry the Image whose color is bound, and BackgroundColor must not be used before
        /// OnCreate runs.
        /// </summary>
        private Image background;

        public string MessageText
        {
            get
            {
                return messageLabel.text;
            }
            set
            {
                messageLabel.text = value;
            }
        }

        public IGuildInfo GuildInfo
        {
            get
            {
                return _guildIconView.ViewModel.Guild;
            }
            set
            {
                _guildIconView.ViewModel.Guild = value;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return background.color;
            }
            set
            {
                background.color = value;
            }
        }

        /// <summary>
        /// True only while spriteAdd is shown. Setting false always selects spriteDel.
        /// </summary>
        public bool IsSpriteAdd
        {
            get
            {
                return requestIcon.sprite == spriteAdd;
            }
            set
            {
                requestIcon.sprite = value ? spriteAdd : spriteDel;
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            background = GetComponent<Image>();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            this.Bind(() => this.MessageText, vm => vm.MessageText);
            this.Bind(() => this.GuildInfo, vm => vm.GuildInfo);
            this.Bind(() => this.BackgroundColor, vm => vm.BackgroundColor);
            this.Bind(() => this.IsSpriteAdd, vm => vm.IsSpriteAdd);
        }
    }
}
