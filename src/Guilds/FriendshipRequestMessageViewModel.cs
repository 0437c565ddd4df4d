namespace Guilds
{
    using Common.Models;
    using Guilds.Models;
    using Guilds.Models.Messages.Incoming;
    using Guilds.Models.Requests;
    using Guilds.Models.Services;
    using Guilds.SharedLogic;

    public class FriendshipRequestMessageViewModel : MessageBaseViewModel<Models.Messages.Incoming.FriendshipRequestMessage>
    {
        /// <summary>
        /// Set when a response is sent. Cleared when the card is bound to a different message.
        /// </summary>
        private bool blockButtons;

        public FriendshipRequestMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
        }

        public UserId UserId
        {
            get
            {
                return request.RequesterId;
            }
        }

        private FriendshipRequest request
        {
            get
            {
                return data.FriendshipRequest;
            }
        }

        public bool BlockButtons
        {
            get
            {
                return blockButtons;
            }
            protected set
            {
                blockButtons = value;
                PropertyChanged(() => this.BlockButtons);
            }
        }

        /// <summary>
        /// The object casts force a reference comparison. Binding the same message object again
        /// skips base.Init and the UserId change notice.
        /// </summary>
        protected override void Init(uGUI.Carousel.IData _data)
        {
            if ((object)_data == (object)data)
            {
                return;
            }

            base.Init(_data);
            BlockButtons = false;
            PropertyChanged(() => this.UserId);
        }

        /// <summary>
        /// Buttons are blocked before the request goes out, so a second tap cannot send a second
        /// response. Accept and Reject differ only in State.
        /// </summary>
        public void Accept()
        {
            BlockButtons = true;

            var args = new Guilds.Models.Services.FriendshipResponseArguments();

            args.MessageId = data.Id;
            args.State = Guilds.Models.Requests.RequestState.Accepted;

            Use<IGuildSharedLogicCommands>().RespondRequestFriendship(args);

        }

        public void Reject()
        {
            BlockButtons = true;

            var args = new FriendshipResponseArguments();

            args.MessageId = data.Id;
            args.State = Guilds.Models.Requests.RequestState.Rejected;

            Use<IGuildSharedLogicCommands>().RespondRequestFriendship(args);
        }
    }
}
