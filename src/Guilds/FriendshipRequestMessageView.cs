using UnityEngine;
using UnityEngine.UI;

namespace Guilds
{
    using Common.Models;
    using Guilds.Models;
    using Guilds.Models.Messages.Incoming;
    using Guilds.Models.Requests;
    using Guilds.Models.Services;
    using Guilds.SharedLogic;
    using GuildChat.uGUI;
    using uGUI.Carousel;

    [MediatorUguiAttribute(0.5f)]
    [Garsatia.Gui.PlatformSpecificView(Garsatia.Core.Config.RunPlatform.All, typeof(FriendshipRequestMessageView), "FriendshipRequestMessage")]
    public class FriendshipRequestMessageView : MessageBaseView<FriendshipRequestMessageViewModel, Models.Messages.Incoming.FriendshipRequestMessage>
    {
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

        /// <summary>
        /// The getter reads only btnOk. The setter keeps both buttons equal, so the two never
        /// disagree.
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
        /// Listeners are attached once and stay for the card's lifetime.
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
            this.Bind(() => this.BlockButtons, vm => vm.BlockButtons);
        }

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
