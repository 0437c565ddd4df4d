/*
 * View model for an incoming guild entry request message. It exposes the requester's id, a
 * localized text and whether the answer buttons are blocked. Accept and Reject send a response
 * command through the shared guild commands and then block the buttons locally. That block lasts
 * until Init binds a different message. Response arguments are rebuilt from the bound message on
 * each call, so both the availability check and the commands read the current data.
 */
namespace Guilds
{
    using Common.Models;
    using Guilds.Models;
    using Guilds.Models.Messages.Incoming;
    using Guilds.Models.Requests;
    using Guilds.Models.Services;
    using Guilds.SharedLogic;
    using uGUI.Carousel;

    public class EntryRequestMessageViewModel : MessageBaseViewModel<EntryRequestMessage>
    {
        /// <summary>
        /// Set by Accept or Reject, so the buttons stay disabled even while the shared-logic query
        /// still allows a response. Only Init clears it, when a different message is bound.
        /// </summary>
        private bool _blockOnAnswer;

        public EntryRequestMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
            // Gives data a non-null value before Init runs, which the identity check in Init
            // compares against.
            data = new EntryRequestMessage();
        }

        #region Properties

        public UserId UserId
        {
            get { return data.EntryRequest.RequesterId; }

            // The setter is empty, so assignments are ignored and the value is always read from
            // the bound request.
            set { }
        }

        public string MessageText
        {
            get { return Use<ILocale>().Get("entry_request"); }
        }

        public bool BlockButtons
        {
            // True when the shared-logic query allows neither response state, or when this view
            // model has already answered.
            get { return !CanRespond() || _blockOnAnswer; }
        }

        private IGuildSharedLogicCommands GuildCommands
        {
            get { return Use<IGuildSharedLogicCommands>(); }
        }

        #endregion

        #region Methods

        #region MVVM

        protected override void Init(IData _data)
        {
            // Rebinding the same message skips the property notifications; a different message
            // raises them and resets the answered flag.
            if(_data == data)
                return;
            
            base.Init(_data);
            _blockOnAnswer = false;
            // These notifications come after base.Init, so bindings read the new message's values.
            PropertyChanged(() => UserId);
            PropertyChanged(() => MessageText);
            PropertyChanged(() => BlockButtons);
        }

        #endregion

        public void Accept()
        {
            GuildCommands.RespondRequestEntry(GetResponseArguments(RequestState.Accepted));
            // Set after the command is sent. From then on BlockButtons is true whatever CanRespond
            // returns.
            _blockOnAnswer = true;
            PropertyChanged(() => BlockButtons);
        }

        public void Reject()
        {
            GuildCommands.RespondRequestEntry(GetResponseArguments(RequestState.Rejected));
            _blockOnAnswer = true;
            PropertyChanged(() => BlockButtons);
        }

        private bool CanRespond()
        {
            // Accepted is checked first, and Rejected only if that check fails. Either state being
            // allowed is enough to enable the buttons.
            return Use<IGuildSharedLogicQueries>()
                       .CanRespondRequestEntry(GetResponseArguments(RequestState.Accepted))
                       .IsOk() ||
                   Use<IGuildSharedLogicQueries>()
                       .CanRespondRequestEntry(GetResponseArguments(RequestState.Rejected))
                       .IsOk();
        }

        private EntryResponseArguments GetResponseArguments(RequestState state)
        {
            // Only State differs between the accept and reject arguments. EntryWay is fixed to
            // Invite in both cases.
            var responseArg = new EntryResponseArguments
            {
                MessageId = data.Id,
                State = state,
                InvitingGuildId = data.EntryRequest.EntryGuildId,
                IncomerId = data.EntryRequest.RequesterId,
                EntryWay = EntryWay.Invite
            };
            return responseArg;
        }

        #endregion
    }
}
