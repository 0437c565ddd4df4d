using UnityEngine;
using UnityEngine.UI;

namespace Guilds
{
    using Common.Models;
    using Guilds.Models;
    using Guilds.SharedLogic;
    using GuildChat.uGUI;

    [MediatorUguiAttribute(0.5f)]
    [Garsatia.Gui.PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(EntryRequestMessageView), "EntryRequestMessage")]
    public class EntryRequestMessageView : MessageBaseView<EntryRequestMessageViewModel, Models.Messages.Incoming.EntryRequestMessage>
    {
        [SerializeField] private Text messageLabel;
        [SerializeField] private UserPanelView userPanel;
        [SerializeField] private Button btnOk;
        [SerializeField] private Button btnCancel;

        public UserId UserId
        {
            get
            {
                return userPanel.ViewModel.UserId;
            }
            set
            {
                userPanel.ViewModel.UserId = value;
            }
        }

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

        /// <summary>
        /// The getter reads only btnOk. The setter keeps both buttons in step, so reading one is
        /// enough.
        /// </summary>
        public bool BlockButtons
        {
            get
            {
                return !btnOk.interactable;
            }
            set
            {
                btnOk.interactable = !value;
                btnCancel.interactable = !value;
            }
        }

        /// <summary>
        /// Click listeners are attached once, when the card is created, not each time a message is
        /// bound.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            btnOk.onClick.AddListener(OnClickOk);
            btnCancel.onClick.AddListener(OnClickCancel);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            this.Bind(() => this.UserId, vm => vm.UserId);
            this.Bind(() => this.MessageText, vm => vm.MessageText);
            this.Bind(() => this.BlockButtons, vm => vm.BlockButtons);
        }

        /// <summary>
        /// The view model decides what accepting or rejecting does. This card only forwards the
        /// clicks.
        /// </summary>
        public void OnClickOk()
        {
            ViewModel.Accept();
        }

        public void OnClickCancel()
        {
            ViewModel.Reject();
        }
    }
}
